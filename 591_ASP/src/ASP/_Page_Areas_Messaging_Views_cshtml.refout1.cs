namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using App_Code;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages", "17.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }

protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {

            #line hidden
            #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
             
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
