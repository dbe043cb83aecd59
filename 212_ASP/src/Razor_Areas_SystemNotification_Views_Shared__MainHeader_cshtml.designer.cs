namespace ASP {
    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DomainModels;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.HelperClasses;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.HtmlHelpers;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Localization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.CookieManagement;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Services;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.BaseClasses;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.ViewModels;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    #line 26 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DomainModels.HelperClasses;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Http;
    
    #line default
    #line hidden
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        #line hidden
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
        #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
   
Write(PageHeaderHelper.RenderNotificationPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

        #line default
        #line hidden
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    using ASP;
    
    
    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DomainModels;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.HelperClasses;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.HtmlHelpers;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Localization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.CookieManagement;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Services;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.BaseClasses;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.ViewModels;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    #line 26 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DomainModels.HelperClasses;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using System.Web.Http;
    
    #line default
    #line hidden
    
    internal class FastObjectFactory_app_web_ow5shunj {
        
        private FastObjectFactory_app_web_ow5shunj() {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
