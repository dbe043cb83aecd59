/*
 * Sets the shared layout for views in the Home area before each of them renders. A private static
 * method builds a new instance of that start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; the cast throws
        /// InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
    // The "~" makes this path relative to the application root. Views rendered after this start
    // page use it unless they set their own Layout.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_jmfqiciw {

        private FastObjectFactory_app_web_jmfqiciw() {
        }
        
        /// <summary>
        /// Returns a new start-page instance on every call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
