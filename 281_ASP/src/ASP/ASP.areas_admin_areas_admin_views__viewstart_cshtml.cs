#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using WebMarketplace;
    using WebMarketplace.Models;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 1 "Areas/Admin/Views/_ViewStart.cshtml"
    using WebMarketplace;
    
    #line default
    #line hidden
    
    #line 2 "Areas/Admin/Views/_ViewStart.cshtml"
    using WebMarketplace.Models;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Mvc.PreCompilation.SourceCodeGenerator", "17.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        #pragma warning disable 1998
        public override void Execute()
        {
            
            #line 4 "Areas/Admin/Views/_ViewStart.cshtml"
              
                Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
