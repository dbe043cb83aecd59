/*
 * Sets the default layout for views started through this page, and adds a factory method that
 * builds a new instance of the page.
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
            
            #line 3 "~/Views/_ViewStart.cshtml"
            // Views started here get this layout unless they assign their own Layout afterwards.
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_gerdy22j {
        private FastObjectFactory_app_web_gerdy22j() {
        }
        /// <summary>
        /// Each call returns a fresh page instance.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
