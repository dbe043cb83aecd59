using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
