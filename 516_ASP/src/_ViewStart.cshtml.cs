/*
 * Razor view start page that runs before views under it and assigns them the Settings area's
 * shared layout.
 */
using System.Web.Mvc;

namespace ASP {

public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
}
protected global_asax ApplicationInstance {
    get {
        // Direct cast, so an application instance of another type throws InvalidCastException.
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute() {

     // Views can still override this by setting their own Layout.
     Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

}
}
}
