/*
 * Sets the default layout for views in the Library area. ASP.NET MVC runs a view-start page before
 * each view in its folder, and this page's Execute assigns the shared Library layout. A separate
 * internal factory holds a static method that builds a new instance of the page.
 */
namespace ASP {
    #line 1 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    
    #line 2 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    
    #line 3 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    
    #line 4 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    
    #line 5 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    
    #line 6 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    
    #line 7 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    
    #line 8 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    
    #line 9 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    
    #line 10 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    
    #line 11 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    
    #line 12 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    

    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax. The cast throws
        /// InvalidCastException if the running application is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 31 ".\\Areas\\Library\\Views\\_ViewStart.cshtml"
  
    // The "~" path is resolved from the application root, so the layout does not depend on where
    // the view sits. This runs before the view itself, so a view that sets Layout replaces this
    // default.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";


#line default
#line hidden

        }
    }
}
namespace __ASP {
    using System.Web;
    
    
    internal class FastObjectFactory_app_web_hvdfbu31 {
        
        /// <summary>
        /// The private constructor blocks instances, so only the static creation method can be
        /// used.
        /// </summary>
        private FastObjectFactory_app_web_hvdfbu31() {
        }
        
        /// <summary>
        /// Returns a new page on each call, typed as object, so callers must cast it.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
