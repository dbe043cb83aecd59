namespace ASP {
    #line 1 "..\..\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\_MainHeader.cshtml"
    using System.Security.Cryptography;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\_MainHeader.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\_MainHeader.cshtml"
    using System.Web.Hosting;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    #line 10 "..\..\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 11 "..\..\Views\Shared\_MainHeader.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Mvc.Areas.Standard.Models;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Mvc.Common;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Mvc.Helpers;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\Shared\_MainHeader.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
