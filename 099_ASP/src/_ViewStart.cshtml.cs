namespace ASP
{
    using System.Security.Claims;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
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
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
