/*
 * Sets the shared layout for the Survey area's views: Execute runs before each view under this
 * folder and assigns the layout path that the view renders inside.
 */
namespace ASP
{
    using System.Data.Common;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
/// <summary>
/// Casts the current request's application object to global_asax; the cast throws if the running
/// application is any other type.
/// </summary>
protected global_asax ApplicationInstance { 
get { return (global_asax)this.Context.ApplicationInstance; } 
} 

public override void Execute() {
 
	Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

}

}
}
