/*
 * Renders a header for the system-notification area. It passes the view's Html helper and the
 * current session to PageHeaderHelper.RenderNotificationPageHeader, writes the result, and ends
 * with a line break. A private static method in the second namespace constructs a new instance of
 * the page.
 */
namespace ASP {
    using System.Diagnostics.CodeAnalysis;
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
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        
        #line hidden
        /// <summary>
        /// Casting the request's application instance to global_asax throws InvalidCastException if
        /// the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
   // Write HTML-encodes its argument unless the helper's return value implements IHtmlString, so
   // the header's markup survives only in that case.
   Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

// WriteLiteral emits the trailing CRLF as-is, without encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    using System.Diagnostics.CodeAnalysis;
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
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    
    
    internal class FastObjectFactory_app_web_fn4fp240 {
        
        private FastObjectFactory_app_web_fn4fp240() {
        }
        
        /// <summary>
        /// Each call builds a fresh page instance, so no page state is shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
