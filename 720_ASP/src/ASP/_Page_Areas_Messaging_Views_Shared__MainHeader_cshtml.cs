namespace ASP {
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using A4Survey;

    #line default
    #line hidden

    
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
 using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
  using System.Web.UI;
    
    #line default
    #line hidden

    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 7 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
