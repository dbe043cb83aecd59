/*
 * Runs before the views in the Reporting area's Views folder and sets the layout they render into,
 * unless a view assigns its own Layout afterwards. It also exposes the running application object
 * under its concrete global_asax type.
 */
namespace ASP {
#line 1 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"

#line default
#line hidden
#line 2 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"

#line default
#line hidden
#line 3 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"

#line default
#line hidden
#line 4 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"

#line default
#line hidden
#line 5 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
using System.Web;

#line default
#line hidden
#line 6 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
using System.Web.Mvc;

#line default
#line hidden
#line 7 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
using System.Web.Mvc.Ajax;

#line default
#line hidden
#line 8 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
using System.Web.Mvc.Html;

#line default
#line hidden
#line 9 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
using System.Web.Routing;

#line default
#line hidden
#nullable restore
    #nullable disable
    /// <summary>
    /// Deriving from ViewStartPage lets MVC run Execute ahead of the views in this folder and its
    /// subfolders.
    /// </summary>
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#nullable restore
            #line 1 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
     /// <summary>
     /// The explicit cast throws InvalidCastException when the application instance is not a
     /// global_asax.
     /// </summary>
     protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// Execute only assigns Layout and writes no output of its own.
    /// </summary>
    public override void Execute() {
        
        #line default
        #line hidden
#nullable restore
        #line 5 "D:/project/S-Pass/S-Pass/Areas/Reporting/Views/_ViewStart.cshtml"
   // The "~/" prefix makes the path app-relative, so it resolves the same under any virtual root.
   Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml"; 

#line default
#line hidden
#nullable restore
    }
#nullable restore
#line hidden
    }
}
#pragma warning restore 1591
