/*
 * Renders the shared header for the Messaging area. The page's Execute writes the output of
 * Html.RenderPageHeader for the current session, followed by a line break. A separate internal
 * factory holds a static method that builds a new page object.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey;
    
    #line default
    #line hidden

    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
// Write HTML-encodes the value unless it is an IHtmlString, so the header markup reaches the
// response unescaped only in that case.
Write(Html.RenderPageHeader(StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    internal class FastObjectFactory_app_web_vpxofu4g {
        /// <summary>
        /// The private constructor blocks instantiation, so the factory is used only through its
        /// static method.
        /// </summary>
        private FastObjectFactory_app_web_vpxofu4g() {
        }
        /// <summary>
        /// Each call returns a fresh page instance, with nothing cached between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
