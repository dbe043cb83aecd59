/*
 * Sets the layout used by views that run after this view-start page: Execute assigns the layout
 * path, and ApplicationInstance exposes the running application as global_asax.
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
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the current application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 35 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    // The app-relative path starts with ~/, and a view can still replace it by setting its own
    // Layout.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
