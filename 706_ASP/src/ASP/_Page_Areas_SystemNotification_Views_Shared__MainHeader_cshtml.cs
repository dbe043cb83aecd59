namespace ASP
{
    using System.Runtime.Versioning;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using WebMatrix.Data;
    using WebMatrix.WebData;
        
        #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.StateManagement


		;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using Repository.Pattern.DataContext

;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using Repository.Pattern.Infrastructure;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using Repository.Pattern.Repositories;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.610")]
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
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 10 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
   Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
