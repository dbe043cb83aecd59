/*
 * Runs before each view under the SystemNotification area's Views folder and sets which layout
 * page those views render inside.
 */
namespace ASP
{
    using System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
    // The layout path points into the Settings area, so SystemNotification views share the
    // Settings layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
