/*
 * Renders the shared header for the system notification area. Each time the view runs, an HTML
 * helper extension builds the notification page header from the current state-management session,
 * and the result is written to the page output followed by a line break.
 */
namespace ASP { 
    using A4Survey.StateManagement;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running HttpApplication to the application's global class; the cast
                // throws if the instance is of some other type.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

#line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes the value unless it implements IHtmlString, in which case the helper's markup
// is emitted as returned.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden

WriteLiteral("\r\n");

        }
    }
}
