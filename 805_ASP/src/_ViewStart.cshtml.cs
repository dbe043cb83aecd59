/*
 * Points views that run this view-start page at a shared layout, and gives a factory method that
 * builds the page.
 */
namespace ASP {
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        protected global::global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // Views started here render inside the Settings area's shared layout.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Web.UI;
    
    
    internal class FastObjectFactory_app_web_cjserzei {
        
        private FastObjectFactory_app_web_cjserzei() {
        }
        
        /// <summary>
        /// Each call returns a new page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
