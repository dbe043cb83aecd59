/*
 * Renders a shared header view by writing the markup that Html.RenderNotificationPageHeader builds
 * from the current A4Survey.StateManagement session, followed by a line break.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey.Resources;
    using System.Web.WebPages;
    using A4Survey.StateManagement;
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax instance.
                return ((global::ASP.global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
// The fully qualified name is needed because a bare Context would resolve to the page's own
// Context property, not A4Survey.StateManagement.Context.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");


        }
    }
}
