/*
 * Sets the Razor layout for views in the SystemNotification area, borrowing the Settings area's
 * shared layout instead of one of its own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;

    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 2 "..\..\Areas\SystemNotification\Views\_ViewStart.cshtml"
            // The app-relative path reaches into the Settings area.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
