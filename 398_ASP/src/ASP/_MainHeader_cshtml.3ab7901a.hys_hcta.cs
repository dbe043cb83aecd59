/*
 * Renders the shared header for the notification area's views. Execute writes the header markup
 * that a helper builds from the current session, then a line break.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.StateManagement;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }

protected global_asax ApplicationInstance
    {
        get
        {
            // The cast throws InvalidCastException if the running application object is not a
            // global_asax.
            return (global_asax) Context.ApplicationInstance;
        }
    }

        public override void Execute() {
// The fully qualified name selects the session holder's Context rather than the page's own Context
// property. Write HTML-encodes the result unless it is an IHtmlString.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
