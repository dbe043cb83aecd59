/*
 * Sets the shared layout for Razor views in the Settings area, and gives a static factory that
 * creates a new instance of this view-start page on each call.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the running application object
                // is not a global_asax.
                return (global_asax)(Context.ApplicationInstance);
            }
        }

        public override void Execute()
        {
            // The path is app-relative, so it resolves from the site root.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}

namespace __ASP
{
    internal class FastObjectFactory_app_web_ybhxuoax
    {
        private FastObjectFactory_app_web_ybhxuoax() { }

        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
