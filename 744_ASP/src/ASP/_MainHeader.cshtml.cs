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
    

#line 5 "..\..\Areas\Diagnostics\Views\Shared\_MainHeader.cshtml"
using System.Web.Mvc;

#line default
#line hidden
    
#line 3 "..\..\Areas\Diagnostics\Views\Shared\_MainHeader.cshtml"
using System.Web.Optimization;

#line default
#line hidden
    
#line 2 "..\..\Areas\Diagnostics\Views\Shared\_MainHeader.cshtml"
using System.Web.UI.HtmlControls;

#line default
#line hidden
    
#line 1 "..\..\Areas\Diagnostics\Views\Shared\_MainHeader.cshtml"
using System.Web.WebPages.Html;

#line default
#line hidden
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.SessionState;
    
    #line 4 "..\..\Areas\Diagnostics\Views\Shared\_MainHeader.cshtml"
    using TelvoTia.StateManagement;

#line default
#line hidden
    
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Diagnostics_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        #line hidden
        
        public _Page_Areas_Diagnostics_Views_Shared__MainHeader_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 7 "..\..\Areas\Diagnostics\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderPageHeader(TelvoTia.StateManagement.Context.Current.Session));

#line default
#line hidden
            
        }
    }
}
#pragma warning restore 1591
