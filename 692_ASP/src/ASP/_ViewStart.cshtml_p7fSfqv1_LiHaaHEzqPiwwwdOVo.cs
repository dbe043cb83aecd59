/*
 * Sets the shared layout for views in the Diagnostics area. MVC runs this view-start page's
 * Execute before rendering each view beneath its folder, and those views inherit the layout path
 * it assigns.
 */
namespace ASP {
    #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws InvalidCastException if the running application object
                // is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    // The leading "~" makes this path relative to the application root.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
