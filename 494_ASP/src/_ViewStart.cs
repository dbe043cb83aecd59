#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
#line hidden
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_q44lu54f
    ///</summary>
    internal class FastObjectFactory_app_web_q44lu54f
    {
        private FastObjectFactory_app_web_q44lu54f()
        {
        }
        /// <summary>
        ///Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml
        ///</summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
