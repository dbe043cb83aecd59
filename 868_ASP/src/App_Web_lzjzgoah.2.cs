namespace ASP {
    #line 2 "..\..\..\Areas\Survey\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    using System.Web.Caching;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Helpers.AntiXsrf;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.WebPages;
    
    #line 1 "..\..\..\Areas\Survey\Views\_ViewStart.cshtml"
    using DORROVEL_Online_Support_System.Controllers;
    
    #line default
    #line hidden
    using DORROVEL_Online_Support_System;
    using DORROVEL_Online_Support_System.Models;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc.Razor", "5.2.3.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\..\Areas\Survey\Views\_ViewStart.cshtml"
Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden
            
        }
    }
}
namespace __ASP {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc.Razor", "5.2.3.0")]
    internal class FastObjectFactory_app_web_04c2jig1 {
        private FastObjectFactory_app_web_04c2jig1() {
        }
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
