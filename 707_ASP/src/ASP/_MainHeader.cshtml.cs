/*
 * Renders the notification area's shared header: Execute writes the page header built from the
 * current session, then a line break.
 */
namespace ASP
{
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
// Write HTML-encodes the helper's result unless it is an IHtmlString.
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader(Html,A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");
        }
    }
}
