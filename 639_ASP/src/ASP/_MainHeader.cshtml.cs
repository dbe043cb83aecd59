namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    
    #line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {

#line hidden
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }


        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }


        public override void Execute() {


#line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderPageHeader(StateManagement.Context.Current.Session));

#line default
#line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
