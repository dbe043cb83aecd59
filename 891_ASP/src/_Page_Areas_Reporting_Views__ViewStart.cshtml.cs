/*
 * Gives views that use this ViewStart page the Reporting area's shared layout by setting Layout
 * when executed.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
