/*
 * Renders the shared header for the Messaging area's views. When the page executes, it writes the
 * header markup from Html.RenderPageHeader for the current session, then a line break. The
 * PageVirtualPath attribute ties the class to its view path.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey.BusinessObject;
    using A4Survey;
    using A4Survey.StateManagement;
    using A4Survey.Objects.XTF;
    using A4Survey.SharableObjects;
    using A4Survey.Objects;
    using System.Web.UI.WebControls;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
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
            
            #line 9 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
   // The session comes from A4Survey.StateManagement.Context.Current, not from this page's own
   // Context property.
   Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
