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
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Helper;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Model;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public partial class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<
#line 4 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
         dynamic

#line default
#line hidden
    >
    {
#pragma warning disable 1998
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }

#line 1 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
 protected global_asax ApplicationInstance
{ get { return (global_asax)Context.ApplicationInstance; } }
        
        public override void Execute()
        {
            
#line 3 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden

WriteLiteral("\r\n");

        }
#pragma warning restore 1998
    }
}
#pragma warning restore 1591
