namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc", "5.3.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/System Notification/Views/Shared/_MainHeader.cshtml")]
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
            
            #line 4 "..\..\Areas\System Notification\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

            #line default
            #line hidden
WriteLiteral("\r\n");



        }
    }
}
namespace __ASP
{
#pragma warning disable 1591
    
    /// <summary>
    ///FastObjectFactory_app_web_q40ldjmu
    ///</summary>
    internal class FastObjectFactory_app_web_q40ldjmu
    {
        private FastObjectFactory_app_web_q40ldjmu() {}

        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
#pragma warning restore 1591
}
