/*
 * Sets the default layout for the Razor views it applies to by assigning a shared layout path in
 * Execute before those views render.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;

    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // The leading ~ makes this path resolve from the application root, not from the rendering
    // view's folder.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

        }
    }
}
