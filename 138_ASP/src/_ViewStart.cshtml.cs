/*
 * Sets the default layout for views under the Project area's Views folder; MVC runs this
 * view-start page before rendering those views, and a view may still set its own layout.
 */
namespace ASP {
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    
    #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
    using System.Web.Handlers;
    
    #line default
    #line hidden
    using System.Web.UI.HtmlControls;
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

#line 5 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves from the application root, not from this file's folder.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
