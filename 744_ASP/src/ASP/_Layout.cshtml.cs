namespace ASP {
    using System.Data.Common;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Data;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using TelvoTia;
    using TelvoTia.Controllers;
    using TelvoTia.Logging;
    using TelvoTia.Logging.Proxies;
    using TelvoTia.Mailing;
    using TelvoTia.Reporting;
    using TelvoTia.Rules;
    using TelvoTia.Rules.Proxies;
    using TelvoTia.Security;
    using TelvoTia.Security.Proxies;
    using TelvoTia.Services.Web.Tasks;
    using TelvoTia.StateManagement;
    using TelvoTia.StateManagement.Proxies;
    using TelvoTia.Survey;
    using TelvoTia.Survey.Placeholders;
    using TelvoTia.Survey.Proxies;
    using TelvoTia.Tree;
    using TelvoTia.Tree.Proxies;
    using TelvoTia.Utils.Collections;
    using TelvoTia.WebUtils;
    using TelvoTia.WebUtils.Proxies;
    

#line 13 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
using System.Web.Optimization;

#line default
#line hidden
    
#line 11 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
using System.Web.UI.HtmlControls;

#line default
#line hidden
    
#line 11 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
using System.Web.UI.WebControls.WebParts;

#line default
#line hidden
    
#line 14 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
using System.Web.WebPages.Html;

#line default
#line hidden
    using System.Web.Security;
    using System.Web.SessionState;
    
    #line 1 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
    using TelvoTia.StateManagement;

#line default
#line hidden
    
    #line 5 "..\..\Views\Shared\_Layout.cshtml"
    using TelvoTia.Controllers;

#line default
#line hidden
    
    #line 7 "..\..\Views\Shared\_Layout.cshtml"
    using TelvoTia.Mailing;

#line default
#line hidden
    
    #line 2 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
    using TelvoTia.Reporting;

#line default
#line hidden
    
    #line 9 "..\..\Views\Shared\_Layout.cshtml"
    using TelvoTia.Services.Web.Tasks;

#line default
#line hidden
    
    #line 12 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
    using TelvoTia.Survey;

#line default
#line hidden
    
    #line 3 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
    using TelvoTia.Tree;

#line default
#line hidden
    
    #line 15 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
    using TelvoTia.WebUtils;

#line default
#line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Diagnostics_Views_Shared__Layout_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        #line hidden
        
        public _Page_Areas_Diagnostics_Views_Shared__Layout_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 4 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
WriteLiteral("\r\n\r\n");

DefineSection("meta", 
() => {
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 10 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderSection("meta", false));

#line default
#line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

DefineSection("styles", 
() => {
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 18 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderSection("styles", false));

#line default
#line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

DefineSection("scripts", 
() => {
WriteLiteral("\r\n");

WriteLiteral("    ");

#line 42 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderSection("scripts", false));

#line default
#line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

#line 48 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderBody());

#line default
#line hidden
            
        }
    }
}
#pragma warning restore 1591
