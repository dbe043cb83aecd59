/*
 * Sets the default layout for views in the Home area. The ViewStartPage subclass assigns the
 * layout path when Execute runs. The factory in the second namespace builds new instances of that
 * page through a parameterless static method.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    using WebApplication30;
    using WebApplication30.Areas.Home;
    using WebApplication30.Controller;
    using WebApplication30.Filter;
    using WebApplication30.Models;
    using WebApplication30.Models.Entity;
    
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application instance to global_asax, so this throws
        /// InvalidCastException if the running application is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
            
            #line default
            #line hidden
            
            #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
             
	// Views rendered after this start page use this layout unless they set their own Layout; the ~
	// resolves from the application root.
	Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
            
            #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
            
            
            #line default
            #line hidden
        }
    }
}

namespace __ASP {
    internal class FastObjectFactory_app_web_zpzvquiu {
        
        /// <summary>
        /// The private constructor blocks instances from outside the class, leaving only the static
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_zpzvquiu() {
        }
        /// <summary>
        /// Returns a new page object on every call, with no caching.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
