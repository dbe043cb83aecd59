/*
 * Renders the Messaging area's shared main header by writing the HTML that Html.RenderPageHeader
 * builds from the current session state, followed by a line break. A separate factory class
 * creates new instances of this page.
 */
namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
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
            
            #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write encodes the helper's result unless it is an IHtmlString.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// WriteLiteral emits the line break without encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_dq3r1byq
    {
        
        private FastObjectFactory_app_web_dq3r1byq()
        {
        }
        /// <summary>
        /// Returns each new page as a plain object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
