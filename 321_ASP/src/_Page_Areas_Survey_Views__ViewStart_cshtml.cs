namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#line hidden
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
        	get {
        		return ((global_asax)(Context.ApplicationInstance));
        	}
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
