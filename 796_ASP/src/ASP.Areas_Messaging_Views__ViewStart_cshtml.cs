/*
 * Runs before each view in the Messaging area's Views folder and sets its default layout to the
 * shared layout page in the Settings area.
 */
namespace ASP {
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return (global_asax)(this.Context.ApplicationInstance);
            }
        }
        public override void Execute() {
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
