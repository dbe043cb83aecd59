/*
 * Runs before the views under ~/Areas/Messaging/Views and gives them a layout page that lives in
 * the Settings area.
 */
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
    
    #line 1 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
    using global::System.Web.Mvc;
    
    #line default
    #line hidden
    
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Messaging/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

#line hidden

        
        #line 6 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"

/// <summary>
/// Exposes the running application as global_asax; the explicit cast throws InvalidCastException if
/// the current application object is of another type.
/// </summary>
protected global_asax ApplicationInstance => ((global_asax)(Context.ApplicationInstance));

        #line default
        #line hidden

        public override void Execute() {

            
            #line 4 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
  
    // Views under this start page use the Settings area's shared layout instead of one in
    // Messaging; a view can still set its own Layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
