/*
 * Supplies the start page that ASP.NET MVC runs before views of the Messaging area, and its
 * Execute method does nothing except choose the layout those views render inside.
 */
namespace ASP {
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        #line 3 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"

/// <summary>
/// Casts the running application to global_asax, so the cast throws InvalidCastException if the
/// application instance is of another type.
/// </summary>
protected global_asax ApplicationInstance 
{
    get 
    {
        return (global_asax)Context.ApplicationInstance;
    }
}

        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        #line default
        #line hidden
        
        public override void Execute() {
            
            #line 5 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
// A view started by this page keeps this layout unless it sets its own Layout, and this path
// points to the shared layout of the Settings area.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
#line default
#line hidden

        }
    }
}
