/*
 * Makes views in the Messaging area render inside the Settings area's shared layout, and supplies
 * a factory method that builds this start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
 // The path points into the Settings area, so Messaging views and Settings views share one layout
 // file.
 Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_f15tlpbh {
        private FastObjectFactory_app_web_f15tlpbh() {
        }
        /// <summary>
        /// Each call returns a new start page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
