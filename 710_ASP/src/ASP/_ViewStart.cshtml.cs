namespace ASP {
    using System.Security.Principal;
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
    
    
    #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using PSAPortal;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using PSAPortal.Areas.Settings.Controllers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using PSAPortal.Areas.Settings.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using PSAPortal.Models;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "1.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        #line hidden
        #line 7 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"

        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }

protected global_asax ApplicationInstance
{
    get
    {
        return (global_asax) Context.ApplicationInstance;
    }
}

public override void Execute()
{
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
}
}
}
