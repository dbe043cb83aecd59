/*
 * Gives views in the Project area a shared layout: Execute points Layout at the area's
 * _Layout.cshtml.
 */
namespace ASP {
    
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 5 "..\..\Views\_ViewStart.cshtml"
            // The leading "~" makes the path relative to the application root.
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
