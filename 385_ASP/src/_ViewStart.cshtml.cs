/*
 * Sets the default layout for views in the Diagnostics area, so each view rendered there is
 * wrapped in that area's shared layout.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.UI;
using System.Web.WebPages;
using ASP;

namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The direct cast throws if the running application instance is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 3 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
   
    // The leading "~" resolves the path from the application root.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml"; 

#line default
#line hidden
        }
    }
}
