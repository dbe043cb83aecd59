/*
 * Renders a shared page header for the Messaging area by passing the session of the current
 * A4Survey state-management context to an HTML helper, writing the helper's output, and ending
 * with a line break. A separate internal factory class has one static method that builds a new
 * instance of that page class, and its private constructor blocks creating the factory outside the
 * class.
 */
namespace ASP {
    using System.Security;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        /// <summary>
        /// The cast throws if the running application object is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless it is an IHtmlString, so the helper's return type decides
// whether its markup is escaped.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// WriteLiteral emits the CRLF without encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using A4Survey.StateManagement;
    
    internal class FastObjectFactory_app_web_orkvsug4 {
        
        private FastObjectFactory_app_web_orkvsug4() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
