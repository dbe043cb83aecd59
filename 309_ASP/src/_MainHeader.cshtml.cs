/*
 * Renders the Messaging area's shared header by writing markup built from the current session,
 * then a line break.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using A4Survey.StateManagement;

    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {

        #line 10 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless the helper returns an IHtmlString, which decides whether
// the header appears as markup.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session)); 

        #line default
        #line hidden

WriteLiteral("\r\n");

        }
    }
}
