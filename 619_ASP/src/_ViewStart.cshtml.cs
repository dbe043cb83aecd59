/*
 * Sets the Reporting area's shared layout as the default layout for views started from this
 * folder.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;

    public class _Page_Areas_Reporting_Views__ViewStart_cshtml
        : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }

        public override void Execute()
        {
            // A view can still replace this by assigning its own Layout.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
