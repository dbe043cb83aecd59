/*
 * Sets the Survey area's shared layout as the default for its views, and adds a private static
 * factory method that returns a new instance of that start page.
 */
namespace ASP {
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
    // Views in this area inherit this layout unless they assign their own Layout.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_edp2blau {
        
        private FastObjectFactory_app_web_edp2blau() {
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
