/*
 * Supplies a view-start page whose only work when executed is to set the layout path, so views run
 * after it render inside the Settings area's shared layout.
 */
namespace ASP
{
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
    
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {


public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
}
protected global_asax ApplicationInstance {
    get {
        // Casts the request's application object; a non-null object of another type throws
        // InvalidCastException.
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute() {

            
            #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden




}
}
}
