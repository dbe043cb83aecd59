/*
 * Runs ahead of the views and sets the layout page they render inside, here the shared layout
 * under the Views folder.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\_ViewStart.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object to global_asax; if the application instance
                // is of another type, the cast throws.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            this.Layout = "~/Views/Shared/_Layout.cshtml"
            ;
        }
    }
}
