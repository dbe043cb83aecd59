namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Filters;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Routing;
    using WebMatrix.Data;
    using WebGrease.Css.Extensions;
    using Microsoft.Web.Infrastructure.DynamicModuleHelper;
    using System.Web.Configuration;
    
    #line 2 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    using Libery_Management;
    
    #line default
    #line hidden
    using App.Tools.Utils;
    
    #line 3 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#line hidden
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 5 "..\..\Areas\Library\Views\_ViewStart.cshtml"
             
                Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_2ozztzr0
    {
        private FastObjectFactory_app_web_2ozztzr0(){}
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
