/*
 * Renders a shared page header for the notification area. Execute writes the header HTML built
 * from the current session, then a line break, and a separate factory class creates instances of
 * the page. Warning 1591, about missing XML documentation comments, is turned off for the whole
 * file and restored at its end.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "C:\Users\E-Drive\Source\Repos\NorreVel\A4Survey\source\A4Survey-Web\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.MainMenu.Header.Base;
    
    #line default
    #line hidden
    using System.Data.Entity;
    using System.Net.Http;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebGrease;
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
        
        #line 7 "C:\Users\E-Drive\Source\Repos\NorreVel\A4Survey\source\A4Survey-Web\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless the value is an IHtmlString, such as MvcHtmlString. The
// session comes from the static Context.Current.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

        #line default
        #line hidden
// WriteLiteral writes the CRLF as it is, without encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP
{
    using System.Net.Http;
    using System.Web;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.UI;
    using __ASP;
    using ASP;
    
    internal class FastObjectFactory_app_web_fwl0xea0
    {
        /// <summary>
        /// The private constructor blocks instances, so only the static method is used.
        /// </summary>
        private FastObjectFactory_app_web_fwl0xea0() { }
        
        /// <summary>
        /// Each call returns a new page instance, typed as object.
        /// </summary>
        static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
