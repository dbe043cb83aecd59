/*
 * Sets the default layout for views in the Project area. When the page executes, it assigns the
 * area's shared layout path, so views rendered there use that layout unless they set their own.
 * ApplicationInstance exposes the running application object typed as global_asax.
 */
namespace ASP {
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current context's application object to global_asax; the explicit cast throws
        /// if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Project\Views\_ViewStart.cshtml"
  
    
#line default
#line hidden
            
            #line 3 "..\..\Areas\Project\Views\_ViewStart.cshtml"
// The leading ~ roots the path at the application, so it resolves the same from any view folder.
Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
