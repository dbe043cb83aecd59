/*
 * Makes the views of the Settings area render inside that area's shared layout. MVC runs this
 * view-start page before views in its folder, and Execute sets the layout they inherit.
 */
namespace ASP {
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Hosting;
using System.Web.Mail;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.Security.Cryptography;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.WebPages;
using System.Xml.XPath;

    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
public _Page_Areas_Settings_Views__ViewStart_cshtml() {
}
/// <summary>
/// Casts the running application to global_asax. This throws InvalidCastException if the
/// application instance is another type.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute() {

#line 1 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
// The "~" path resolves from the application root. A view can still set its own Layout to override
// this.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

#line default
#line hidden
}
}
}

#pragma warning restore 1591
