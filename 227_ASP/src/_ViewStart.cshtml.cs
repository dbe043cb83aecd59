/*
 * Runs before the Razor views of the Panel area and sets the shared Panel layout as their default
 * page frame. It does this by assigning Layout when Execute runs. It also exposes the running
 * application object under the global_asax type.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.WebPages;
using System.Web.WebPages.Html;

namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 2 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Recrutes;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Recrutes.Areas;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Recrutes.Areas.Panel;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
    using Recrutes.Areas.Panel.Controllers;
    
    #line default
    #line hidden

public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

    public _Page_Areas_Panel_Views__ViewStart_cshtml() {
    }
    /// <summary>
    /// Casts the request's application instance to global_asax on each access, so the cast throws
    /// InvalidCastException if the application object is some other type.
    /// </summary>
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
    public override void Execute() {
        
        #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
        
// A view that assigns its own Layout later overrides this default path.
Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";



        
        #line default
        #line hidden
    }
}
}
