#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 9 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
