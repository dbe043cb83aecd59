#pragma warning disable 1591

namespace ASP
{
    #line hidden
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
    using Lorbelio.Core.Mvc.Helpers;
    using Lorbelio.Web.Controls;
    
    #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Lorbelio.Web;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Lorbelio.Web.Controllers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Lorbelio.Web.Security;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Lorbelio.Web.Properties;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Lorbelio.Web.Areas.Panel;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DevExtreme.MVC;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using DevExtreme.MVC.Helpers;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Lorbelio.Web.Helpers;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc.Razor.Generator", "5.2.6.1")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#line hidden
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}

#pragma warning restore 1591
