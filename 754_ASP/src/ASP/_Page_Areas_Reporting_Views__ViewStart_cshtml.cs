/*
 * Sets the default layout for views in the Reporting area. Execute assigns the shared Reporting
 * layout path, and ApplicationInstance exposes the running application object as global_asax.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    #line 12 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    using System.Resources;
    using System.Web.UI.WebControls;
    using System.Web.WebPages.Html;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the context's application instance is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The leading "~" makes the path relative to the application root.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
