/*
 * Assigns the shared layout path when this view-start page executes, so views that do not set
 * their own layout render inside it.
 */
namespace ASP {
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // This explicit cast throws InvalidCastException if the application instance is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
