/*
 * Sets a shared layout for views: the view-start page's Execute assigns a fixed layout path, and
 * an internal factory builds new instances of that page.
 */
namespace ASP {
    #line 1 "..\..\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Home\Views\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application instance to global_asax, which throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Assigning Layout here makes the views this page governs render inside the shared layout.
        /// </summary>
        public override void Execute() {

#line 1 "..\..\Home\Views\_ViewStart.cshtml"
     
    // The leading ~ resolves the path from the application root, not from this page's folder.
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    using System.Collections.Concurrent;
    using System.Web;
    
    
    internal class FastObjectFactory_app_web_micnt114 {
        /// <summary>
        /// The private constructor blocks instantiation, and the factory's method is static.
        /// </summary>
        private FastObjectFactory_app_web_micnt114() {
        }
        /// <summary>
        /// Returns a new page on each call, so Layout set by one instance never carries to another.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
