/*
 * A view-start page that, when executed, sets the shared layout from the Settings area as the
 * layout for the views it runs before.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;

    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The app-relative "~" path points into the Settings area rather than this area's own
            // folder.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
