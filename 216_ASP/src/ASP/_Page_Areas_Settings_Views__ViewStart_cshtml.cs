/*
 * Makes the shared layout under the Settings area the default layout for views there. Execute
 * assigns the layout path, and ApplicationInstance exposes the running application as global_asax.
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
    

public class @_Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
#line default
#line hidden

public _Page_Areas_Settings_Views__ViewStart_cshtml() {
}

protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the context's application instance is
                // not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
}

public override void Execute() {
// The '~' prefix roots the path at the application's virtual root.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

}
}
}
