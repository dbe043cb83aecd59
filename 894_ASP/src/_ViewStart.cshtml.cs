/*
 * Assigns the shared layout path that views started through this page inherit, unless a view sets
 * its own Layout.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;

public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
public _Page_Views__ViewStart_cshtml() {
}
/// <summary>
/// Casts the running application object to global_asax, so the cast throws if the application is a
/// different type.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(Context.ApplicationInstance));
    }
}

public override void Execute() {
// The tilde makes the path relative to the application root.
Layout = "~/Home/Views/Shared/_Layout.cshtml";

}
}
}
