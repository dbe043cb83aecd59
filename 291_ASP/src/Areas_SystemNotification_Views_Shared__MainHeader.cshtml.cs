/*
 * Renders a shared page header for the SystemNotification area. Execute writes the HTML returned
 * by a header helper, which is passed the current session, and then a CRLF line break. A separate
 * internal class holds a private static method that builds this view through its parameterless
 * constructor.
 */
namespace ASP
{
    #line 1 "...\AsyncSurveyWebApp\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using System.Web.Mvc.Html;

#line default
#line hidden


    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax. The cast throws InvalidCastException
        /// if the application instance is of any other type.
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

            
            #line 2 "...\AsyncSurveyWebApp\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless the argument is an IHtmlString, so the helper's return
// type decides whether its markup is emitted unchanged.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
WriteLiteral("\r\n");


        }
    }
}
namespace __ASP
{
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Hosting;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;

    internal class FastObjectFactory_app_web_1tbs4fpq
    {
        private FastObjectFactory_app_web_1tbs4fpq() { }

        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new global::ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
