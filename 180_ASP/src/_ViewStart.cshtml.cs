/*
 * Sets the default layout for views in the Home area: the view-start page's Execute assigns the
 * Home area's shared _Layout.cshtml to Layout, so views it runs before render inside that layout
 * unless they choose their own. A separate internal factory class holds a private static method
 * that builds a fresh instance of that page. The factory's private constructor keeps the factory
 * itself from being instantiated.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 2 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 6 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Gives typed access to the running application object. The explicit cast throws
        /// InvalidCastException if Context.ApplicationInstance is some other application type, and
        /// yields null if it is null.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 10 "..\..\Areas\Home\Views\_ViewStart.cshtml"
  
    // The leading ~ makes the path resolve from the application root rather than from this file's
    // folder. A view that assigns its own Layout afterwards replaces this value.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_l2lv2jmr
    {
        private FastObjectFactory_app_web_l2lv2jmr() {}
        /// <summary>
        /// Each call returns a new page object and nothing is cached, so this method carries no
        /// page state from one call to the next.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
