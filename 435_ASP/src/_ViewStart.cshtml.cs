/*
 * Makes the views it runs before render inside the shared layout page.
 */
namespace ASP {
    
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The "~" makes this path relative to the application root.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
