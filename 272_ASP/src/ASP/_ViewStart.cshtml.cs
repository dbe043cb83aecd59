/*
 * Sets the layout for views in the Diagnostics area: Execute assigns the area's shared
 * _Layout.cshtml path to Layout, which views run after it inherit unless they set their own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden
        
        #line 2 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"

protected global_asax ApplicationInstance {
    get {
        // A direct cast, so an application instance not of type global_asax throws
        // InvalidCastException.
        return (global_asax) Context.ApplicationInstance;
    }
}
        
        #line default
        #line hidden
        
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        
        public override void Execute() {

#line 4 "..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
