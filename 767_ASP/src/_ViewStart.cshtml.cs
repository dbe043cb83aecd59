/*
 * Runs before views in the Project area and assigns them the shared Project layout page.
 */
namespace ASP {
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

        }
    }
}
