/*
 * Assigns one shared layout to the Survey area's views: Execute sets Layout, which views started
 * under this page inherit unless they set their own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so an application object of another type throws
                // InvalidCastException instead of returning null.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The tilde resolves against the application root.
            this.Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
