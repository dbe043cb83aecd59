/*
 * Renders a shared page header: the page class writes the notification header built from the
 * current session, then a line break, and a static factory method returns new instances of that
 * page class.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax; the explicit cast throws if the
        /// running application is another type.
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
// Write HTML-encodes the header helper's result unless it is already marked as HTML.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_jjpmqgzq
    {
        /// <summary>
        /// The private constructor blocks outside instances; callers use the static create method.
        /// </summary>
        private FastObjectFactory_app_web_jjpmqgzq()
        {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
