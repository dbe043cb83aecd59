namespace Torrira.SurveyEngine
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.HiddenField TimeZoneId;

        protected global::System.Web.UI.WebControls.HiddenField AntiForgeryTokenField;
    }
}
