/*
 * Sets the shared layout path when this view-start page executes, so views rendered under it get
 * that layout.
 */
namespace ASP {
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Views\_ViewStart.cshtml"
            Layout = "~/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
