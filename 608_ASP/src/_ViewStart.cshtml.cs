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

namespace ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.WebPages.PageGenerator", "8.0.0.0")]
    [System.Web.WebPages.PageVirtualPath("~/Areas/Admin/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
#line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}

namespace __ASP {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.WebPages.PageGenerator", "8.0.0.0")]
    internal class FastObjectFactory_app_web_0bzz2nlo {
        private FastObjectFactory_app_web_0bzz2nlo() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
