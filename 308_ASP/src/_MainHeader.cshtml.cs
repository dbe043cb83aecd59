/*
 * Renders the Messaging area's shared page header. Execute passes the current session from
 * A4Survey.StateManagement.Context to the RenderPageHeader HTML helper, writes the result, then
 * writes a line break. A factory class returns a new page instance on each call.
 */
namespace ASP
{
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

        #line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes the helper's result unless it is an IHtmlString.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
// WriteLiteral emits the CRLF without encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_qvitrlia
    {
        private FastObjectFactory_app_web_qvitrlia()
        {
        }
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() => new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
    }
}
#pragma warning restore 1591
