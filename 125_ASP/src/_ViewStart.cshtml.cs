/*
 * Gives views in the Panel area their default layout: the view start page runs before each view
 * there, and Execute sets the shared layout path.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
public _Page_Areas_Panel_Views__ViewStart_cshtml()
{
}
protected global_asax ApplicationInstance
{
	get
	{
		// The cast throws InvalidCastException if the running application instance is not a
		// global_asax.
		return ((global_asax)(Context.ApplicationInstance));
	}
}
public override void Execute()
{
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
}
    }
}
#pragma warning restore 1591
