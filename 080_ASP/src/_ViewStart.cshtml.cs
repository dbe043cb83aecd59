#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using global::System;
    
    
    
    
    
    using System.Web;
    
    using System.Web.Mvc;
    
    using System.Web.Mvc.Ajax;
    
    using System.Web.Mvc.Html;
    
    using System.Web.Routing;
    
    using System.Web.Security;
    
    using System.Web.UI;
    
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0"), System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Reporting/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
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
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
