/*
 * Sets the layout for views under the SystemNotification area's Views folder, as MVC runs a
 * view-start page before each view there. A separate factory class returns new instances of that
 * page.
 */
using System.Web;
using System.Web.WebPages;
using System.Web.Mvc;

namespace ASP
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/_ViewStart.cshtml")]
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #region Helpers
        protected global_asax ApplicationInstance
        {
            // A direct cast, so it throws if the running application is not a global_asax.
            get => (global_asax)((global::System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
        }
        #endregion Helpers

        public override void Execute()
        {
            // The path points into the Settings area, so SystemNotification views render inside
            // that area's shared layout.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_i32vlzhg
    {
        private FastObjectFactory_app_web_i32vlzhg()
        {
        }

        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
            return new global::ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
