namespace Torrira.SurveyEngine.UserControls
{
    public partial class SurveyShortcuts
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl ShortcutContainer;
    }
}
