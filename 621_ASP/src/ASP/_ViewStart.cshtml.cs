/*
 * Sets the layout for the Reporting area's views: MVC runs this view-start page before the views
 * under its folder, and Execute assigns the shared Reporting layout path so each of those views
 * renders inside that layout. Warning 1591, for missing XML documentation, is turned off for the
 * whole file and turned back on at its end.
 */
#pragma warning disable 1591

namespace ASP {
    #line 2 ""
    
    #line default
    #line hidden
    
    #line 3 "Areas/Reporting/Views/_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 4 ""
    
    #line default
    #line hidden
    using System.Web;
    
    #line 5 ""
    using System.Web.Helpers;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    #line 6 ""
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    
    #line 7 ""
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 8 ""
    using System.Web.Security;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    #line 9 ""
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 1 "Areas/Reporting/Views/_ViewStart.cshtml"
    using VendorSystem.Infrastructure.Enums;
    
    #line default
    #line hidden
    using WebGrease;
    
    /// <summary>
    /// The virtual-path attribute binds this class to the _ViewStart.cshtml path under the
    /// Reporting views folder.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Reporting/Views/_ViewStart.cshtml")]
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
#line 2 "Areas/Reporting/Views/_ViewStart.cshtml"

    /// <summary>
    /// A direct cast, so it throws InvalidCastException if the running application instance is not
    /// a global_asax.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

        public override void Execute()
        {
            
            #line 3 "Areas/Reporting/Views/_ViewStart.cshtml"
  
    // The leading "~" resolves from the application root, and a view can still set its own Layout
    // afterwards.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
