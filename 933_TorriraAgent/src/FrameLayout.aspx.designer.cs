namespace Torrira.Agent
{
    public partial class FrameLayout
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl f0;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fm0;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ft;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl f1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl f2;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ff;
    }
}
