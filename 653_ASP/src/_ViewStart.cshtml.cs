/*
 * Assigns the Reporting area's shared layout to views started by this page.
 */
namespace ASP {
    
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
