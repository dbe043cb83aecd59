/*
 * Renders a shared page header for the messaging area by writing the output of a page-header
 * helper, which gets the view's HTML helper and the current session. An internal factory type
 * creates new instances of this view through a private static method.
 */
namespace ASP {
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "Areas\Messaging\Views\Shared\_MainHeader.cshtml"
            // Write HTML-encodes a plain string, but passes an IHtmlString result through
            // unchanged.
            Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_550gne4d {
        
        private FastObjectFactory_app_web_550gne4d() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
