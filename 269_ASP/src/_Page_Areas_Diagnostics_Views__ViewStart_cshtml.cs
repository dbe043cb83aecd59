/*
 * Sets the shared layout page for views in the Diagnostics area, and exposes the running
 * application instance typed as global_asax.
 */
namespace ASP {
    
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The direct cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

public override void Execute() {
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
}
    }
}
