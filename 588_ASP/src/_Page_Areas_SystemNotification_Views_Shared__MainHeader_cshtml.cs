/*
 * Renders the notification page header for the SystemNotification area: Execute passes the current
 * session to a header helper, writes what it returns, then adds a line break.
 */
namespace ASP {
    using System.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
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
            
            #line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// All header markup comes from the helper; this view contributes only the trailing line break.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
