/*
 * Gives views in this area one shared layout; MVC runs this start page before each such view
 * renders.
 */
using System.Web;
using System.Web.WebPages;
using System.Web.Mvc;

namespace ASP {
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the application instance is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
