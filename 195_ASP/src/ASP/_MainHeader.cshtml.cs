#pragma warning disable 1591

namespace ASP
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "17.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml")]
    #line hidden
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
            
            #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
