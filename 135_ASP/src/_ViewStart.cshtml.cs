/*
 * Assigns the Diagnostics area's shared layout to views that start from this page, running once
 * before each view renders.
 */
namespace ASP {
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The direct cast throws InvalidCastException if the running application instance
                // isn't global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
