namespace ASP
{
    using A4Survey.StateManagement;
    using TelvoTia;
    using System.Net.Http;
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
    using A4Survey.Models;
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_RespondentFilter.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Shared\_RespondentFilter.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Compilation", "15.9.20.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Shared/_RespondentFilter.cshtml")]
    public class _Page_Areas_Survey_Views_Shared__RespondentFilter_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.RespondentFilterContentModel>
    {
        public _Page_Areas_Survey_Views_Shared__RespondentFilter_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
    }
}
