/*
 * Runs before each view in the Library area and sets the shared Library layout, so those views
 * render inside it unless a view assigns its own Layout.
 */
namespace ASP {
    using Library.Exceptions;
    using Library.Model;
    using Library.ViewModels;
    using Library.Controllers;
    using Library.ORM;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to the site's global_asax type; a direct cast
        /// throws if it is any other type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
            
                // The tilde resolves from the application root, so moving or renaming this layout
                // file breaks rendering of every view in the area.
                Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
            
            
            #line default
            #line hidden
        }
    }
}
