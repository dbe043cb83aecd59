namespace ASP {
    using System;
    using System.Runtime.Versioning;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.StateManagement;
    using WebMatrix.Data;
    
    [System.Runtime.CompilerServices.CreateNewOnEveryRequestAttribute()]
    [System.Runtime.Versioning.TargetFrameworkAttribute(".NETFramework,Version=v4.8", FrameworkDisplayName=".NET Framework 4.8")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorPageGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/SystemNotification/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader(Html,A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    [System.Runtime.CompilerServices.CreateNewOnEveryRequestAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorPageGenerator", "2.0.0.0")]
    internal class FastObjectFactory_app_web_p1jmdr30 {
        
        private FastObjectFactory_app_web_p1jmdr30() {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
