/*
 * Assigns the Library area's shared layout page as the layout for views rendered through this
 * view-start page.
 */
using System.Web;
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
