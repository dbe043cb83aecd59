namespace Torrira.SurveyEngine.UserControls
{
    public partial class PageFooter
    {
        protected System.Web.UI.WebControls.Literal PageFooterLabel;
    }
}
