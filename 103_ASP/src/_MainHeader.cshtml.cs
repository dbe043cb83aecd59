/*
 * Renders a shared header for notification pages: Execute writes the HTML from
 * RenderNotificationPageHeader for the current survey session, then a line break, and a separate
 * factory class holds a static method that builds the page.
 */
using A4Survey;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.UI;
namespace ASP
{
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Write(Html.RenderNotificationPageHeader((A4Survey.StateManagement.Context.Current.Session)));
            WriteLiteral("\r\n");
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_yzzyka5u
    {
        private FastObjectFactory_app_web_yzzyka5u()
        {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
