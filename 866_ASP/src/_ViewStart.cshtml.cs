/*
 * Sets the default layout for views under this start page: the view engine runs Execute before
 * each such view, which points Layout at the Diagnostics area's shared layout file.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The "~/" path is resolved from the application root, and a view may still set its
            // own Layout.
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
