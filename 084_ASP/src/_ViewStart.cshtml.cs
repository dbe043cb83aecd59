/*
 * Runs before the Diagnostics area's views and gives them a shared default layout page, which a
 * view can still replace.
 */
namespace ASP {
    
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
