/*
 * Sets the default layout for the views it governs: MVC runs this view-start page before those
 * views, and Execute assigns the shared layout path so they render inside it unless a view sets
 * its own.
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
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current application object to global_asax, so the cast throws if the running
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
#line 1 "..\..\Views\_ViewStart.cshtml"
            
            #line default
            #line hidden
#line 1 "..\..\Views\_ViewStart.cshtml"
             // The leading tilde resolves from the application root.
             Layout = "~/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
