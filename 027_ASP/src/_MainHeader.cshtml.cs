namespace ASP {
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return (global_asax)(this.Context.ApplicationInstance);
            }
        }
        public override void Execute() {

            
            #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless it is an IHtmlString; the session comes from the static
// current context.
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// Writes a raw line break after the header.
WriteLiteral("\r\n");


        }
    }
}
