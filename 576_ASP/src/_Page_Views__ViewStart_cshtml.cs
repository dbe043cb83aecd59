/*
 * Sets the default Razor layout for MVC views: the view-start page runs before the views it covers
 * and assigns the shared layout, so they render inside it unless they set their own.
 */
namespace ASP {
    using System.Resources;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current HTTP application to global_asax; the cast throws if the running
        /// application is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 3 "..\..\Views\_ViewStart.cshtml"
  
    // The leading tilde resolves against the application root.
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
