namespace ASP {
    using System.ComponentModel.DataAnnotations;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.StateManagement;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            this.Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_22s4hbcn {
        
        private FastObjectFactory_app_web_22s4hbcn() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
