/*
 * Sets the shared layout path for views in the Diagnostics area, and provides a private static
 * method that returns a new instance of that view-start page.
 */
namespace ASP{
    #line hidden
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws InvalidCastException if the running application
                // instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "WebPage_10"
            // A view that assigns its own Layout after this runs replaces this path.
            this.Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
            
            #line default
        }
    }
}

namespace __ASP {
    internal class FastObjectFactory_app_web_kkjpssus {
        
        private FastObjectFactory_app_web_kkjpssus() {
        }
        
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
