namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            this.Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    #pragma warning disable 1591
    
        internal class FastObjectFactory_app_web_0fyl5lfa {
            private FastObjectFactory_app_web_0fyl5lfa() {
            }
            private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml() {
                return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
            }
        }
    
    #pragma warning restore 1591
}
