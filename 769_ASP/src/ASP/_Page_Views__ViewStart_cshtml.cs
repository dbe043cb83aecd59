/*
 * Sets the default layout for MVC views. The ViewStartPage subclass's Execute assigns the shared
 * _Layout.cshtml path to Layout, and views rendered under this folder then start from that layout.
 * The #line directives map the code back to lines of Views\_ViewStart.cshtml.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 5 "Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 6 "Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 7 "Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current HttpContext's application object to global_asax; if the running
        /// application object is of another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "Views\_ViewStart.cshtml"
 
    // The leading "~" resolves against the application root, so this path works for any view
    // folder.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}

#pragma warning restore 1591
