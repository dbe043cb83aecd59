namespace Torrira.SurveyEngine
{
    public partial class PrintTemplate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Torrira.SurveyEngine.UserControls.SurveyEngineInformation SEInformationControl;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MainPageDiv;
    }
}
