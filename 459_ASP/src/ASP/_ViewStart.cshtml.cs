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
    
    #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Parking.Sys.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Parking.Sys.Web;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using Parking.Sys.API.DAL;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    #line 14 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
#line hidden

public _Page_Areas_Settings_Views__ViewStart_cshtml()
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
            
            #line 1 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml"; 

#line default
#line hidden
            
        }
    }
}
#pragma warning restore 1591
