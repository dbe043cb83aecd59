/*
 * Makes views in the SystemNotification area render inside a shared layout by running a view-start
 * page before them. A private factory method returns new instances of that page.
 */
namespace ASP {
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using ASP;
    


    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
 
    // The path points at the Settings area's shared layout, not one under SystemNotification, so
    // these views render inside that Settings layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
}
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using ASP;
    
    
    internal class FastObjectFactory_app_web_3nnojrj5 {
        private FastObjectFactory_app_web_3nnojrj5() {
        }
        /// <summary>
        /// Builds a new page object on every call.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
