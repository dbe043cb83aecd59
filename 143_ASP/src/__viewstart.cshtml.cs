/*
 * Runs before MVC views under it and gives each the shared layout page, which a view can still
 * replace by setting its own layout.
 */
namespace ASP {
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the current request's application object to the site's global_asax type.
                return (global_asax)(object)((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
            ((System.Web.WebPages.WebPageRenderingBase)this).Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
