/*
 * Sets the shared layout page that views in the Home area use by default when this view-start page
 * runs.
 */
namespace ASP {
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
