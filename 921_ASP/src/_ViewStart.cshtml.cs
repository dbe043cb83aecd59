/*
 * Sets the default layout for views in the Reporting area, running before each view there so those
 * pages render inside the shared Reporting layout.
 */
namespace ASP
{
    #line 1 ".\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 ".\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        #line hidden

        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the running application is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

        #line 2 ".\Areas\Reporting\Views\_ViewStart.cshtml"
    
        // A view can still replace this by setting its own Layout, because the view's code runs
        // after this assignment.
        Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden

        }
    }
}
