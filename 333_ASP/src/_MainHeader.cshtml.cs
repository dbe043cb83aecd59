namespace ASP
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Mvc.Html;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.12.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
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

            
            #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
            
            #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
WriteLiteral("\r\n");

#line default
#line hidden

        }
    }
}
