namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    /// <summary>
    ///_Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages", "5.0.300.60")]
    [System.Runtime.InteropServices.GuidAttribute("df02b42e-b69d-8061-c83b-7cd3ef494791")]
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
        #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
   Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

        
        #line default
        #line hidden
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_qunmmwcn
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages", "5.0.300.60")]
    internal class FastObjectFactory_app_web_qunmmwcn
    {
        private FastObjectFactory_app_web_qunmmwcn()
        {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
