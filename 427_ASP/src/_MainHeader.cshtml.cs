/*
 * Renders the messaging area's shared main header: Execute writes the header markup that
 * RenderPageHeader builds from the current session, followed by a line break. A separate internal
 * class holds a private static method that builds a new instance of this page. Warning 1591, about
 * missing XML documentation, is turned off for the whole file.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Collections.Concurrent;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Instrumentation;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    using System.Web.WebSockets;
    using A4Survey;
    using A4Survey.StateManagement;
    
    #line default
    
    #line hidden
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

#line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// The full namespace is needed because the page's own Context property is the HTTP context, not
// the survey state context.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
// WriteLiteral emits the text without HTML encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_gna2lc2f
    {
        
        /// <summary>
        /// The private constructor stops the factory from being instantiated.
        /// </summary>
        private FastObjectFactory_app_web_gna2lc2f()
        {
        }
        
        /// <summary>
        /// Each call returns a new page object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
