#pragma warning disable 1591

namespace ASP {
    #line 10 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 11 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 12 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity.EntityFramework;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using ApplyEase.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 5 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
