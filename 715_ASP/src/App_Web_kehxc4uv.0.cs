/*
 * Sets the shared layout that views in the Portal area start from, and offers a factory method
 * that builds new instances of that start page.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The direct cast throws InvalidCastException if the running application object is
                // not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            // Views run after this start page use this layout unless they set their own Layout.
            Layout = "~/Views/Shared/_Layout.cshtml";
            
        }
    }
}
namespace __ASP {
    
    
    // Factory
    internal class FastObjectFactory_app_web_kehxc4uv {
        
        private FastObjectFactory_app_web_kehxc4uv() {
        }
        
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
