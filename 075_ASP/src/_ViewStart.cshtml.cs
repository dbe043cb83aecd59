/*
 * Sets the default layout for views in the Survey area: Execute assigns the shared Survey layout
 * path, and the ApplicationInstance property returns the running application cast to global_asax;
 * warning 1591 about missing XML comments is switched off for the file.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scopes;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {

        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
        // A view can still replace this default by assigning its own Layout.
        Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
    }
}
}
#pragma warning restore 1591
