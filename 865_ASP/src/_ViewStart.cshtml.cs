/*
 * A view-start page that, when run before a view renders, gives that view the Reporting area's
 * shared layout as its default.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not
                // global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            this.Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
