namespace ASP
{
    using System.Data.Common;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Profile;
    
    #line 1 "/Areas/Settings/Views/_ViewStart.cshtml"
    
    
    #line default
    #line hidden
    using System.Web.UI.WebControls.WebParts;
    
    #line 2 "/Areas/Settings/Views/_ViewStart.cshtml"
    
    
    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden
        
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

            
            #line 4 "/Areas/Settings/Views/_ViewStart.cshtml"
   
        Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
