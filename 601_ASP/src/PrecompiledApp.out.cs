/*
 * Renders a shared header for the Messaging area: the page writes the markup returned by a header
 * helper, which is given the current session, and then a line break. A separate internal factory
 * class has one static method that builds a fresh page object.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless the value is an IHtmlString, so the helper must return
// that type for its markup to render unescaped.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
            
            WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    internal class FastObjectFactory_app_web_ahzaa33l {
        
        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private FastObjectFactory_app_web_ahzaa33l() {
        }
        
        /// <summary>
        /// Each call returns a new page instance, typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
