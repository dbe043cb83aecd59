/*
 * Renders the notification area's shared main header. Execute asks an HTML helper for header
 * markup built from the current survey session, writes it, and then writes a line break.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;

using A4Survey.StateManagement;

using A4Survey.DynamicValidators;
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the running application to global_asax, so this throws if the host
                // application is of any other type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 23 "..\..\Areas\SystemNotification\Views\Shared\MainHeader.cshtml"
// Context.Current is static, so this needs an active request with a session.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
WriteLiteral("\r\n");
        }
    }
}

#pragma warning restore 1591
