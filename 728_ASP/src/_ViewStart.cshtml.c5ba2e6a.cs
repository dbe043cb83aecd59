/*
 * Runs before each view in the SystemNotification area and sets their default layout to the
 * Settings area's shared layout page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    
    /// <summary>
    /// _Page_Areas_SystemNotification_Views__ViewStart_cshtml
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The running HTTP application object is cast to global_asax, so this getter
                // throws InvalidCastException if the application is any other type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {



Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
