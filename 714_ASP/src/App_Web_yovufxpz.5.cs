/*
 * Sets, by default, the layout for views in the SystemNotification area to the Settings area's
 * shared layout, and provides a private static factory method that builds this view-start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;

	public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance  {
            get {
                // Casts the running application object to global_asax; the explicit cast throws if
                // the application is of another type.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {

    // Uses a layout from another area, so these views share the Settings page frame unless a view
    // sets Layout itself.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}

namespace __ASP {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FastObjectFactory_app_web_yovufxpz
    {
        private FastObjectFactory_app_web_yovufxpz() {
        }

        /// <summary>
        /// Returns a new page object on each call; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
