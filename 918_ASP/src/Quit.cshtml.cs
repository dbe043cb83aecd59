#pragma warning disable 1591

namespace ASP
{
    #line 1 "/inetpub/wwwroot/Complete/E2B_Chapters/E2B_Chapter_04/Views/_ViewStart.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "/inetpub/wwwroot/Complete/E2B_Chapters/E2B_Chapter_04/Views/_ViewStart.cshtml"
    using E2B_Chapter_04.Models;
    
    #line default
    #line hidden
    
    #line 1 "/inetpub/wwwroot/Complete/E2B_Chapters/E2B_Chapter_04/Views/Respondent/Quit.cshtml"
    using E2B_Chapter_04;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Net.Compilers.Razor", "2.9.2.15420")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Respondent/Quit.cshtml")]
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
public _Page_Views_Respondent_Quit_cshtml()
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
            this.Layout = null; 
WriteLiteral("\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
