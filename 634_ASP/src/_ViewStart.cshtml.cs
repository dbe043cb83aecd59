/*
 * Sets the shared layout for the Home area's views before each view renders, and a factory class
 * with a private constructor builds new instances of that view-start page through a static method.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current HTTP context's application object to global_asax, so a different
        /// application type would throw InvalidCastException here.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The leading "~" makes the path relative to the application root, not to this page's
            // folder.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    internal class FastObjectFactory_app_web_r4yv5clb {
        
        private FastObjectFactory_app_web_r4yv5clb() {
        }
        
        /// <summary>
        /// Returns a fresh page on each call, typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
