/*
 * Renders the shared header for the notification pages in one pass, giving the current survey
 * session to an HTML helper and then writing a line break.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using A4Survey;
    using A4Survey.StateManagement;
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
#line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes the helper's result unless it is an IHtmlString, so markup it returns that
// way is emitted as is.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden

// WriteLiteral writes the CRLF without encoding.
WriteLiteral("\r\n");

        }
    }
}
