namespace Torrira.SurveyEngine.UserControls
{
    public partial class PageTitle
    {
        protected System.Web.UI.WebControls.Label PageTitleLabel;
    }
}
