/*
 * Sets the layout page for MVC views. The view engine runs this class's Execute before a view that
 * picks up this view-start page, and Execute assigns the shared layout path, so the view's output
 * is wrapped in that layout.
 */
namespace ASP {
    using System.Drawing.Imaging;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Http.Description;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;


    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Views\_ViewStart.cshtml"
  
    // The leading tilde makes the path relative to the application root rather than to the Views
    // folder.
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
