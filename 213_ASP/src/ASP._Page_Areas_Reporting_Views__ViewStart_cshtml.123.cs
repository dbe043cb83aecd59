/*
 * Makes views in the Reporting area use the area's shared layout page when they render.
 */
namespace ASP {
    using System.Web.Mvc;

    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // This is a direct cast, so an application instance of another type throws
                // InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
