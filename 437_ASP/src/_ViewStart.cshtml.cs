namespace ASP {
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
    using Microsoft.AspNet.Identity;
    using TelteBex.Models;
    using TelteBex.Areas.Home;
    using TelteBex.Areas.Home.Controllers;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
   Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml"; 
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    internal class FastObjectFactory_app_web_apctp2pw {
        private FastObjectFactory_app_web_apctp2pw() {
        }
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
