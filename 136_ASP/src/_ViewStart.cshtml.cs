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
    
    #line 1 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 2 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    #line 3 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using Microsoft.AspNet.Identity;
    
    #line default
    #line hidden
    #line 4 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using LansaVo_Hr;
    
    #line default
    #line hidden
    #line 5 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using LansaVo_Hr.Data.Models;
    
    #line default
    #line hidden
    #line 7 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using LansaVo_Hr.Models;
    
    #line default
    #line hidden
    #line 8 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
    using LansaVo_Hr.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Portal/Views/_ViewStart.cshtml")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Portal_Views__ViewStart_cshtml()
        {
        }
        
        #line 6 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
       protected global_asax ApplicationInstance { get { return (((global_asax)this.Context.ApplicationInstance)); } }
        
        #line default
        #line hidden
        public override void Execute()
        {
            
            #line 1 "X:\LansaVo_Hr\Areas\Portal\Views\_ViewStart.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

    
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
