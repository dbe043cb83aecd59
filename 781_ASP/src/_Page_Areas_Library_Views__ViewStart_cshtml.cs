/*
 * Runs before each view under the Library area's Views folder and assigns the area's shared
 * layout, so those views render inside that layout page unless a view sets its own Layout
 * afterwards. The class keeps no state, and its only work is the single assignment in Execute.
 */
namespace ASP {
    using System.Data.Entity;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using LibraryManagementSystem.Areas.Library.Models;
    
    #line default
    #line hidden
    using LibraryManagementSystem;
    
    #line 2 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using LibraryManagementSystem.Areas.Library.Models.ViewModels;
    
    #line default
    #line hidden
    using LibraryManagementSystem.Models;
    
    #line 3 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 4 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity.EntityFramework;
    
    #line default
    #line hidden
    
    #line 5 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Microsoft.Owin.Security;
    
    #line default
    #line hidden
    
    #line 6 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Microsoft.Owin.Security.Cookies;
    
    #line default
    #line hidden
    
    #line 7 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Microsoft.Owin.Security.Google;
    
    #line default
    #line hidden
    using Owin;
    using WebGrease;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws an
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 12 "..\..\..\..\..\Areas\Library\Views\_ViewStart.cshtml"
// The leading tilde makes the path application-relative, so it resolves from the site root
// whichever folder the requested view lives in.
Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
