namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.6.4.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
        Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.6.4.0")]
    internal class FastObjectFactory_app_web_in52tc5a {
        private FastObjectFactory_app_web_in52tc5a() {
        }
        
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
