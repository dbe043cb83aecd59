/*
 * Points views in the Admin area at a shared layout when their start page runs, and provides a
 * private static method that returns a new instance of that start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;

    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

    public _Page_Areas_Admin_Views__ViewStart_cshtml() {
    }
    
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application instance is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The "~" path is resolved from the application root.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    /// <summary>
    /// FastObjectFactory_app_web_ylvmcfzj class.
    /// </summary>
    internal class FastObjectFactory_app_web_ylvmcfzj {
        /// <summary>
        /// The private constructor keeps this class from being instantiated, so it is used only
        /// through its static method.
        /// </summary>
        private FastObjectFactory_app_web_ylvmcfzj() {
        }

        /// <summary>
        /// Creates an instance of the ASP._Page_Areas_Admin_Views__ViewStart_cshtml class.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
