/*
 * Makes every view started through this view-start page render inside the shared layout at the
 * application root.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;

    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // "~" resolves from the application root.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
