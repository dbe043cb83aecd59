namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using A4Survey;

    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc", "4.0.0.0")]
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderNotificationPageHeader((System.Web.Mvc.HtmlHelper)Html, A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}

namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc", "4.0.0.0")]
    internal class FastObjectFactory_app_web_a45qb0nx {
        private FastObjectFactory_app_web_a45qb0nx() {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
