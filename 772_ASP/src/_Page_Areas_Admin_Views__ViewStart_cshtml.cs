/*
 * Sets the Admin area's shared layout for views it starts, and exposes the running application
 * instance typed as global_asax.
 */
namespace ASP {
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
