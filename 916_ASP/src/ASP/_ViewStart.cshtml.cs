/*
 * Sets the page layout for views in the Reporting area. The framework runs Execute before each
 * view there, and it points Layout at the area's shared layout file so those views render inside
 * it. The ApplicationInstance property gives typed access to the running application object.
 */
namespace ASP {
    #line 3 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden

    #line 2 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden

    #line 4 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden

    #line 5 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden

    #line 6 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
    using System.Web;
    
    #line default
    #line hidden

    #line 7 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden


#line 1 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
using System.Web.Mvc.Ajax;

#line default
#line hidden



using System.Web.UI.WebControls;


[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
    
/// <summary>
/// The cast throws InvalidCastException if the current application object is not a global_asax.
/// </summary>
protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(Context.ApplicationInstance));
        }
    }
    public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
    }
    public override void Execute() {
    
#line 1 "..\..\Areas\Reporting\Areas\Reporting\Views\_ViewStart.cshtml"
  
    // The leading tilde makes the path relative to the application root, so it resolves the same
    // from any view folder.
    Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

#line default
#line hidden

    }
}
}
