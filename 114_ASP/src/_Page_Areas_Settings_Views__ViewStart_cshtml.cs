/*
 * Runs as the view start page for the Settings area and gives its views the shared Settings
 * layout.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
    protected global_asax ApplicationInstance {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Executes the page.
    /// </summary>
    public override void Execute()
    {
// The leading ~ makes the path resolve from the application root.
Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
    }
    }
}
