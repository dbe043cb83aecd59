/*
 * Runs as a view-start page ahead of the views it covers and assigns them the Project area's
 * shared layout, so those views need not name a layout themselves.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so this throws if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 17 "..\..\Areas\Project\Views\_ViewStart.cshtml"
      
        Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
    
            
            #line default
            #line hidden
        }
    }
}
