/*
 * Assigns the shared layout page for Razor views in the Panel area, running before each view there
 * renders.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;

    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        protected ASP.global_asax ApplicationInstance {
            get {
                // The cast fails if the running application instance is not an ASP.global_asax.
                return ((ASP.global_asax)(Context.ApplicationInstance));
            }
        }

public override void Execute() {
// The "~" resolves from the application root.
Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
}
}
}
