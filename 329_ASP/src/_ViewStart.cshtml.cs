/*
 * Gives Reporting area views a default layout, which MVC applies before each view in this folder
 * renders.
 */
namespace ASP {
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // The path is relative to the app root, and a view can still set its own Layout.
            this.Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
