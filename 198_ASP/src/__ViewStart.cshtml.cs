#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    #line 6 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 7 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    #line 8 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden

    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Portal/Views/_ViewStart.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.Razor", "5.0.200")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CLSCompliantAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Portal_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        #line hidden
        public override void Execute()
        {
#line 4 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
