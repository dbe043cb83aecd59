/*
 * Sets the shared layout for views under the Portal area, and provides a private factory method
 * that constructs that start page.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
  
    // The "~" makes the path relative to the application root.
    Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    using ASP;
    
    
    using System.Web.Mvc;
    
    using System.Web;
    
    
    internal class FastObjectFactory_app_web_1pxvwyue {
        
        private FastObjectFactory_app_web_1pxvwyue() {
        }
        
        /// <summary>
        /// Returns a new start-page instance on each call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
