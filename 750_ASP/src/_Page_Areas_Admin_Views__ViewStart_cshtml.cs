/*
 * Sets the default layout for views in the Admin area: Execute assigns the shared Admin layout
 * page, which those views then render inside.
 */
namespace ASP {
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Util;

public class _Page_Areas_Admin_Views__ViewStart_cshtml: System.Web.Mvc.ViewStartPage {

public _Page_Areas_Admin_Views__ViewStart_cshtml() {
}
/// <summary>
/// Casts the request's application object to global_asax; an InvalidCastException results if it is
/// another type.
/// </summary>
protected global_asax ApplicationInstance {
get {
return ((global_asax)(this.Context.ApplicationInstance));
}
}
public override void Execute() {


#line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
     
    // The "~" makes the path relative to the application root.
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";


#line default
#line hidden
}
}
}
