/*
 * Start page for Diagnostics views: its Execute sets which shared layout page wraps them.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {

public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
{
}
protected global_asax ApplicationInstance
{
    get
    {
        // The cast throws InvalidCastException if the running application is not a global_asax.
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute()
{
    // The leading ~ makes this path resolve from the application root.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
}
    }
}
