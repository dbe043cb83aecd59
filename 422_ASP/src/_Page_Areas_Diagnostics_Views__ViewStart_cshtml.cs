/*
 * Sets the Layout page that views in the Diagnostics area use when this view-start page runs.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;

    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// Casts the current application instance to global_asax; an application object of another
        /// type throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

        }
    }
}
