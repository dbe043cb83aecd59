/*
 * Sets one shared layout for the views this view-start page runs before, so they render inside it
 * unless they set their own.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.Routing;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
  
    // The "~" root path picks the application-wide shared layout, not one in this area's folder.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
