/*
 * Runs as the view-start page for the Settings area's views, giving them a default layout file
 * before they render.
 */
namespace ASP {
    using System.Web.Mvc;

[System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/_ViewStart.cshtml")]
public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
    public _Page_Areas_Settings_Views__ViewStart_cshtml() {
    }

    protected global_asax ApplicationInstance {
        get {
            // The cast throws InvalidCastException if the application instance is not a
            // global_asax.
            return ((global_asax)(Context.ApplicationInstance));
        }
    }

    public override void Execute() {

   // A view can still replace this layout with its own setting.
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml"; 

    }
}
}
