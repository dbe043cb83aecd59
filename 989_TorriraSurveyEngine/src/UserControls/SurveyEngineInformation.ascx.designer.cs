namespace Torrira.SurveyEngine.UserControls
{
    public partial class SurveyEngineInformation
    {
        protected System.Web.UI.WebControls.HiddenField VersionHiddenField;
        protected System.Web.UI.WebControls.HiddenField RenderLanguageHiddenField;
    }
}
