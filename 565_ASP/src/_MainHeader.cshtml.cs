/*
 * Renders the shared main header for system notification views: when the view executes, a
 * page-header helper builds the notification header from the view's HTML helper and the current
 * session, and the result is written, followed by a line break.
 */
namespace ASP
{
    using A4Survey;
    using A4Survey.CoreInternalUserInterface.Objects.Grid;
    using A4Survey.CoreInternalUserInterface.Objects.TableTemplate;
    using A4Survey.CoreInternalUserInterface.UserControls.DateBox;
    using A4Survey.CoreInternalUserInterface.UserControls.PageHeader;
    using A4Survey.DataHandlers;
    using A4Survey.Framework;
    using A4Survey.Framework.Expressions;
    using A4Survey.StateManagement;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws an InvalidCastException if the request's application instance is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The session comes from A4Survey's state-management context rather than the view's
            // own HttpContext; Write HTML-encodes the result unless it is an IHtmlString.
            Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
            // WriteLiteral emits the line break unencoded, after the header.
            WriteLiteral("\r\n");
        }
    }
}
