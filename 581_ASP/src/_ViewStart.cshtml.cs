/*
 * Sets the default layout for MVC views: as a ViewStartPage, its Execute runs before the views it
 * covers and assigns the layout those views render inside.
 */
namespace ASP {
    #line 1 "..\..\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 2 "..\..\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    #line 4 "..\..\_ViewStart.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    #line 5 "..\..\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 6 "..\..\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    #line 7 "..\..\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    #line 8 "..\..\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    #line 9 "..\..\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    #line 10 "..\..\_ViewStart.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    #line 11 "..\..\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    #line 12 "..\..\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application instance to global_asax, so a different
        /// application type throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The body only assigns Layout and writes no output of its own.
        /// </summary>
        public override void Execute() {
        
        #line 2 "..\..\_ViewStart.cshtml"
         
            // The tilde makes the path app-relative, and a view can still override it by setting
            // its own Layout.
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        
        #line default
        #line hidden
        
        }
    }
}
