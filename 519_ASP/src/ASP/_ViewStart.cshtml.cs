/*
 * Assigns one shared layout page to views in the Project area when this start page executes.
 */
namespace ASP {
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
