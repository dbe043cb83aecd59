/*
 * Renders the notification area's shared header. Each run asks an HTML helper to build the header
 * from the state-management session, writes it, then writes a line break. A separate class holds a
 * static method that constructs a new instance of the page.
 */
namespace ASP {
    using System.Web;
    
    using System.Web.Mvc;
    
    using System.Web.Mvc.Html;
    
    using A4Survey.StateManagement;
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The session comes from the state-management Context, not from this page's own
            // HttpContext.
            Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}

namespace __ASP {
    internal class FastObjectFactory_app_web_3qr04wd2 {
        private FastObjectFactory_app_web_3qr04wd2() {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
