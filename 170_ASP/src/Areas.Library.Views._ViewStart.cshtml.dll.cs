/*
 * Sets the shared layout for views in the Library area: the view start page runs before those
 * views render and assigns their layout path, and a separate factory class builds new instances of
 * that page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves against the application root, so the path holds wherever the site
    // is hosted.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    internal class FastObjectFactory_app_web_zmz2tlzg {
        
        /// <summary>
        /// The private constructor keeps the class from being instantiated; its only other member
        /// is static.
        /// </summary>
        private FastObjectFactory_app_web_zmz2tlzg() {
        }
        
        /// <summary>
        /// Returns a new page object on every call; nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
