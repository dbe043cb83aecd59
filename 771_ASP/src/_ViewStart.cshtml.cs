namespace ASP {
    using System.Dynamic;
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
    using solvera;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        protected global_asax ApplicationInstance {
			get {
				return ((global_asax)(this.Context.ApplicationInstance));
			}
		}
        public override void Execute() {
            
  
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("AspNet.WebPages.Precompilation.FastObjectFactoryGenerator", "1.0.0.0")]
    internal class FastObjectFactory_app_web_d3k5aonu {
        
        private FastObjectFactory_app_web_d3k5aonu() {
        }
        
        private static object @Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
