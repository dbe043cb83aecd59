/*
 * Sets the shared Reporting layout for views under the Reporting area. MVC runs the view-start
 * page's Execute before each view there, and the factory class below builds instances of that page
 * through a static creation method.
 */
namespace ASP {
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // A view can still replace this by assigning its own Layout, since view-start runs
            // first.
            this.Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using ASP;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    
    
    internal class FastObjectFactory_app_web_yzxkz3fi {
        
        /// <summary>
        /// The private constructor means the type is used only through its static members.
        /// </summary>
        private FastObjectFactory_app_web_yzxkz3fi() {
        }
        
        /// <summary>
        /// Returns a new page instance on every call, with no caching.
        /// </summary>
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
