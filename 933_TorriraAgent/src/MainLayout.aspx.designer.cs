namespace Torrira.Agent
{
    public partial class MainLayout
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
