namespace Torrira.SurveyEngine.UserControls
{
    public partial class SkipLink
    {
        protected System.Web.UI.WebControls.Label SkipLinkLabel;
    }
}
