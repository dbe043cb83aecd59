/*
 * Sets the shared layout as the default for views under ~/Views through a start page whose Execute
 * assigns Layout, and provides a static factory method that constructs that page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ViewStart.cshtml")]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
                 
        public _Page_Views__ViewStart_cshtml() {
        }
		/// <summary>
        /// Gets the current application instance of type global_asax
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return (global_asax)base.Context.ApplicationInstance;
            }
        }
        public override void Execute() {
            
    // A view that runs after this start page can assign its own Layout to replace this default.
    Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_3setbysm {
		/// <summary>
		/// The private constructor stops code outside the class from creating instances, so the
		/// static factory method is the only member in use.
		/// </summary>
		private FastObjectFactory_app_web_3setbysm() { }
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
