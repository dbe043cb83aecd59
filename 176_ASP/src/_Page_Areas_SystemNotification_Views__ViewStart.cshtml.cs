/*
 * Runs before views in this folder render, and gives them the Settings area's shared layout as
 * their default.
 */
namespace ASP {
    
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
