/*
 * Makes Razor views under the Settings area use a shared layout, and provides a factory method
 * that builds this start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A cast rather than `as`, so a non-global_asax application throws
                // InvalidCastException instead of returning null.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
	// Runs before each view under this folder; a view may override Layout.
	Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_tfdl32i3 {
        private FastObjectFactory_app_web_tfdl32i3() {
        }
        /// <summary>
        /// Returns a new instance on each call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
