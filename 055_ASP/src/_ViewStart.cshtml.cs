/*
 * Sets the shared layout as the default for views by assigning its path to Layout when this
 * view-start page executes.
 */
namespace ASP {
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return (global_asax)(Context.ApplicationInstance);
            }
        }
        public override void Execute() {
            // The leading "~" makes the path relative to the application root.
            Layout = "~/Views/Shared/_Layout.cshtml";
            
        }
    }
}
