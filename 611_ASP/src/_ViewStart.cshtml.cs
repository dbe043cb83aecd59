/*
 * Sets the shared layout for the views this view-start page runs before, and exposes the running
 * application typed as global_asax.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the current application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
