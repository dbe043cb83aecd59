#pragma warning disable 1591

namespace ASP {
    #line hidden
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using TelvoTia.StateManagement;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #nullable restore
    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using TelvoTia.Insight.Objects;
    
    #line default
    #line hidden
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {

Write(Html.RenderNotificationPageHeader(TelvoTia.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}

namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_u3spx44n class.
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FastObjectFactory_app_web_u3spx44n {
        
        private FastObjectFactory_app_web_u3spx44n() {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
