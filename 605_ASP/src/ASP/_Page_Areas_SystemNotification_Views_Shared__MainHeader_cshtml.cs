/*
 * Renders a page header for the notification area: Execute writes the helper's markup, built from
 * the MVC Html helper and the session held by a static current context.
 */
namespace ASP {
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Direct cast: this fails with InvalidCastException if the running application is
                // of another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
            Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
    }
}
