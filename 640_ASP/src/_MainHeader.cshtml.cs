/*
 * Renders the shared system-notification page header by passing the current survey session to an
 * HTML helper, then writes a trailing line break.
 */
namespace ASP
{
    using A4Survey;
    using A4Survey.StateManagement;
    using System.Data.Objects;
    using System.Data.SqlClient;
    using System.DirectoryServices;
    using System.DirectoryServices.AccountManagement;
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application object to global_asax, so the cast throws if the running
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless the helper returns an already-encoded value such as
// MvcHtmlString.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// WriteLiteral emits the CRLF without encoding.
WriteLiteral("\r\n");

        }
    }
}
