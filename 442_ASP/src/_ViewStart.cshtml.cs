/*
 * Runs before the views it applies to and sets the layout they render inside.
 */
namespace ASP {
    
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
    // The leading tilde makes the path relative to the application root.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
        }
    }
}
