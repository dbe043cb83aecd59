/*
 * Renders a shared page header: Execute writes the markup a header helper builds from the view's
 * Html helper and the current survey session, then a line break.
 */
namespace ASP {
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance isn't a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\..\Views\Shared\_MainHeader.cshtml"
            Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
        }
    }
}
