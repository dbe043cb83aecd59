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
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using WebMatrix.Data;
    using WebGrease;
    
    #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using jallaren_mvc.Areas.Panel.Views.Shared;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using jallaren_mvc.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity.Owin;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using WebMatrix.Data;
    using WebGrease;
    
    #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using jallaren_mvc.Areas.Panel.Views.Shared;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using jallaren_mvc.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity.Owin;
    
    #line default
    #line hidden
    
    internal class FastObjectFactory_app_web_ptqyrirv {
        private FastObjectFactory_app_web_ptqyrirv() {
        }
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
