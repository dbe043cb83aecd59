namespace ASP {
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
    
    
    
    
    
    #line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Home\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.WebPageCompiler", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/_ViewStart.cshtml")]
    [System.Web.WebPages.PageVirtualPathAttribute("Areas/Home/Views/_ViewStart.cshtml")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1813:AvoidUnsealedAttributes", Justification="The attribute is instantiated by the ASP.NET MVC framework.")]
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

#line hidden

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

#line hidden

        public override void Execute() {

            
            #line 6 "..\..\Areas\Home\Views\_ViewStart.cshtml"
      
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden

        }
    }
}

#pragma warning restore 1591
