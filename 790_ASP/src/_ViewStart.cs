/*
 * Sets the Razor layout for pages started through this view-start page to the Settings area's
 * shared layout, and adds a private static factory method that returns a new instance of that
 * page.
 */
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

namespace ASP
{
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax, so any other application type
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // A view that sets its own Layout afterwards overrides this value.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_ttrxwzxa
    {
        private FastObjectFactory_app_web_ttrxwzxa()
        {
        }

        /// <summary>
        /// Each call builds a separate page object; none is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
