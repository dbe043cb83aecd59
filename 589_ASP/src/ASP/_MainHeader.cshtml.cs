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
    using System.Web.UI.HtmlControls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Net.Compilers", "2.0.1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/Shared/_MainHeader.cshtml")]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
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

#line 17 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden
WriteLiteral("\r\n");

}
    }
}
#pragma warning restore 1591
