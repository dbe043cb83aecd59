#pragma warning disable 1591

namespace ASP
{
    #line hidden
using System.Web;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "5.2.8.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Diagnostics/Views/Shared/_Layout.cshtml")]
    public class _Page_Areas_Diagnostics_Views_Shared__Layout_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_Diagnostics_Views_Shared__Layout_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("meta", () => {
WriteLiteral("\r\n    ");

            
            #line 6 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderSection("meta", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

}
);

WriteLiteral("\r\n");

DefineSection("styles", () => {
WriteLiteral("\r\n    ");

            
            #line 8 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderSection("styles", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

}
);

WriteLiteral("\r\n");

DefineSection("scripts", () => {
WriteLiteral("\r\n    ");

            
            #line 10 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderSection("scripts", false));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

}
);

WriteLiteral("\r\n");

            
            #line 12 "..\..\Areas\Diagnostics\Views\Shared\_Layout.cshtml"
Write(RenderBody());

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
