/*
 * Gives every view under the Portal area the site's shared layout: the view engine runs Execute
 * before each view there, and Execute assigns the layout path, which a view may still replace with
 * its own.
 */
namespace ASP {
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

    #line 3 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using WEBAPP;

    #line default
    #line hidden

    #line 4 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using WEBAPP.Areas.Portal.Controllers;

    #line default
    #line hidden

    #line 2 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using WEBAPP.Controllers;

    #line default
    #line hidden

    #line 5 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using WEBAPP.Models;

    #line default
    #line hidden

    #line 6 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using WEBAPP.Reports;

    #line default
    #line hidden

    #line 1 "..\..\Areas\Portal\Views\_ViewStart.cshtml"
    using WEBAPP.Reports.FireCtrl;

    #line default
    #line hidden

    /// <summary>
    /// Deriving from ViewStartPage is what makes the view engine run this page ahead of views in
    /// this folder and below.
    /// </summary>
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        #line hidden

        
        #line 7 "..\..\Areas\Portal\Views\_ViewStart.cshtml"

#line default
#line hidden

    /// <summary>
    /// The cast throws InvalidCastException if the running application object is not a global_asax.
    /// </summary>
    protected global_asax ApplicationInstance {
           get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
        }
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        #line 9 "..\..\Areas\Portal\Views\_ViewStart.cshtml"

public override void Execute()
{
    // The leading ~ resolves from the site root, so the layout comes from the root Views/Shared
    // folder rather than the Portal area's.
    this.Layout = "~/Views/Shared/_Layout.cshtml";
}

#line default
#line hidden

    }
}
