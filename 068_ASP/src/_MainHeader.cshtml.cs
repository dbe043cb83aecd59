/*
 * Renders a shared header into a view by passing the current session from StateManagement to an
 * Html helper that builds the header markup, then writes the result followed by a CRLF.
 */
namespace ASP {
    #line 2 "..\..\..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    #line 3 "..\..\..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        #line hidden

        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        #line 1 "..\..\..\..\Areas\Messaging\Views\_ViewStart.cshtml"
        /// <summary>
        /// Casts the running application object to global_asax, so any other application type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 5 "..\..\..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes plain strings but leaves IHtmlString values unchanged.
Write(Html.RenderPageHeader(StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// WriteLiteral emits the line break as it is, without encoding.
WriteLiteral("\r\n");

        }
    }
}
