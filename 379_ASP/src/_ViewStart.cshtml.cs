/*
 * Runs ahead of views in the Home area and sets their default layout, so these views render inside
 * the Home shared layout unless a view assigns its own Layout.
 */
namespace ASP {
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Routing;
    
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws if the
        /// running application is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
  
    // The "~" makes the path relative to the application root.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
