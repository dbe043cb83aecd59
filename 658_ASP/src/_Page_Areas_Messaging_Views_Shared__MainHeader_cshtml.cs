/*
 * Renders a shared header by handing the current session from A4Survey.StateManagement to an HTML
 * helper, then ends the output with a line break.
 */
namespace ASP {
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.WebPages;
    using A4Survey.StateManagement;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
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
        public override void Execute()
        {
                // Write HTML-encodes the helper's result unless it is an IHtmlString.
                Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

// WriteLiteral writes the text as-is, without encoding.
WriteLiteral("\r\n");

        }
    }
}
