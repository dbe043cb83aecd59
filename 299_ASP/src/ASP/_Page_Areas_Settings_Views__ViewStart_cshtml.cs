/*
 * Sets the default layout for views in the Settings area. When the view engine runs Execute, the
 * page assigns the area's shared _Layout.cshtml as Layout. ApplicationInstance exposes the running
 * application as global_asax.
 */
namespace ASP {
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Management;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;

    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

public _Page_Areas_Settings_Views__ViewStart_cshtml() {
}

/// <summary>
/// Casts Context.ApplicationInstance to global_asax. A direct cast throws InvalidCastException if
/// the application object is of another type.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}

public override void Execute() {

    // Views started under this page inherit this path unless they set Layout themselves.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

}
}
}
