/*
 * Runs before each Razor view in the Admin area and assigns the Admin shared layout, so those
 * views are wrapped in that layout unless a view sets its own Layout.
 */
namespace ASP {

using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Data;
using global::System.Diagnostics;
using global::System.IO;
using global::System.Linq;
using global::System.Net;
using global::System.Runtime.CompilerServices;
using global::System.Text;
using global::System.Threading.Tasks;
using global::System.Web;
using global::System.Web.Helpers;
using global::System.Web.Profile;
using global::System.Web.Security;
using global::System.Web.UI;
using global::System.Web.UI.HtmlControls;
using global::System.Web.UI.WebControls;
using global::System.Web.UI.WebControls.WebParts;
using global::System.Web.WebPages;
using global::System.Web.Mvc;
using global::System.Web.Mvc.Ajax;
using global::System.Web.Mvc.Async;
using global::System.Web.Mvc.Html;
using global::System.Web.Routing;
public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
public _Page_Areas_Admin_Views__ViewStart_cshtml() {
}
/// <summary>
/// Gives typed access to the application object by casting the current context's instance to
/// global_asax.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(Context.ApplicationInstance));
    }
}
public override void Execute() {

// The leading ~ resolves against the application root, so the path stays valid when the site runs
// under a virtual directory.
Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";


}
}
}
