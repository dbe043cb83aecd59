namespace ASP {
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    /// <summary>
    /// Represents the start page for Razor views. This page is executed prior to a view being executed.
    /// </summary>   
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
      
        protected global_asax ApplicationInstance {
            get {
                return (global_asax)Context.ApplicationInstance;
            }
        }
      
        public override void Execute() {
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    /// <summary>
    /// A factory class that creates instances of the compiled pages.
    /// </summary>
    internal class FastObjectFactory_app_web_ncml1isu {
        
        private FastObjectFactory_app_web_ncml1isu() {
        }
        
        /// <summary>
        /// Creates an instance of the view start page.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml result = new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
            return result;
        }
    }
}
