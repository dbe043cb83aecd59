/*
 * Sets the default layout for views in the Admin area: Execute assigns the Admin shared layout
 * path, which views rendered under this view-start page inherit unless they set their own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the current request's application instance to global_asax, so a different
                // application type throws InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
