/*
 * Sets the shared site layout as the default for views under the Portal area.
 */
namespace ASP {
    
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application to global_asax; an application of any other type
                // makes this throw.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
              
                // A view can still replace this layout by assigning Layout itself.
                Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
            
        }
    }
}
