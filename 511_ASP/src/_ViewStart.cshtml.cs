/*
 * Assigns the shared layout path when MVC runs Execute, so views governed by this view-start page
 * render inside that layout.
 */
namespace ASP {
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        #line hidden
        public _Page_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Direct cast: throws InvalidCastException if the application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Home\Views\_ViewStart.cshtml"
  
    Layout = "~/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
