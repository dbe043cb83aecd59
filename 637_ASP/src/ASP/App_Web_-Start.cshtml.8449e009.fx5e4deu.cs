/*
 * Runs before the Portal area's views and sets the shared layout file that they render inside.
 */
namespace ASP {
    
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // If the running application object is not of the global_asax type, this cast
                // throws.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
            Layout = "~/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
