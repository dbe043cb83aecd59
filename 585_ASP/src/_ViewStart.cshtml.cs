#pragma warning disable 1591

#line hidden

namespace ASP
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Web;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Optimization;
    using global::System.Web.Routing;
    using System.Web.Security;
    using global::System.Web.UI;
    using global::System.Web.WebPages;

    #line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    
#line default
    #line hidden
    
    #line 2 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Library\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc.Razor.Generator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 5 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
