/*
 * Gives every view in the Admin area the shared Admin layout, set before each view renders.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;

    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }

        protected global::global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global::global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
