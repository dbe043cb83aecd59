namespace Torrira.SurveyEngine.UserControls
{
    public partial class ErrorMessage
    {
        protected System.Web.UI.WebControls.Image ErrorMessageImage;
        protected System.Web.UI.WebControls.Label ErrorMessageLabel;
    }
}
