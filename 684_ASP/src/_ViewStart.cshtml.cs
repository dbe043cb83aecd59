/*
 * Sets the layout for views in the Settings area before each view runs, and adds a factory that
 * creates that start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the request's application object is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Views started under this page render inside this layout unless they set their own.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_1m323qr2 {
        
        private FastObjectFactory_app_web_1m323qr2() {
        }
        
        /// <summary>
        /// Each call returns a new instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
