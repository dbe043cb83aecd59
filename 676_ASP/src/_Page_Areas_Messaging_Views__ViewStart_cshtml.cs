/*
 * Runs before the Messaging area's views render and picks the layout page that wraps them.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so any other application type
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The app-relative path points into the Settings area's shared folder, not
            // Messaging's.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
