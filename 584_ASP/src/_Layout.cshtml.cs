/*
 * Sets the shared layout for Diagnostics area views: Execute runs before each view there, and a
 * view may still set its own Layout.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
