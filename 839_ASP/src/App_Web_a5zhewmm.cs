/*
 * Renders the shared main header for the notification area: Execute passes the current session
 * from StateManagement to an Html helper, writes the helper's result and then a line break. A
 * separate factory class has a static method that returns a new instance of the page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using A4Survey;
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax, so it throws if the application is of
        /// another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
// Write HTML-encodes the result unless it is an IHtmlString, so the helper's return type decides
// whether markup is output unchanged.
Write(Html.RenderNotificationPageHeader(StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

}
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_a5zhewmm {
        
        /// <summary>
        /// The private constructor means the class is reached only through its static method.
        /// </summary>
        private FastObjectFactory_app_web_a5zhewmm() {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
