/*
 * Sets the layout used by views in the Portal area before each one renders, and offers a private
 * static method that constructs that start page.
 */
namespace ASP {
    
    
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // The app-relative path points Portal views at the root Shared layout, not one inside
            // the area.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_l3x5w5q3 {
        
        private FastObjectFactory_app_web_l3x5w5q3() {
        }

        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
