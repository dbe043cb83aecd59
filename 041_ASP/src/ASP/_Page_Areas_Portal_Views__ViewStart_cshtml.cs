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
    using System.Web.WebPages.Html;
    
    #line 1 "c:\Users\dev.user\Desktop\SD-3-Sem-Project-Management-System\SPMS\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 2 "c:\Users\dev.user\Desktop\SD-3-Sem-Project-Management-System\SPMS\Areas\Portal\Views\_ViewStart.cshtml"
    using SPMS;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.WebPageCompiler", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Portal/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        #line hidden
        
        #line 2 "c:\Users\dev.user\Desktop\SD-3-Sem-Project-Management-System\SPMS\Areas\Portal\Views\_ViewStart.cshtml"
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

#line default
#line hidden
        
        public override void Execute() {
            
            #line 1 "c:\Users\dev.user\Desktop\SD-3-Sem-Project-Management-System\SPMS\Areas\Portal\Views\_ViewStart.cshtml"
  
	Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
