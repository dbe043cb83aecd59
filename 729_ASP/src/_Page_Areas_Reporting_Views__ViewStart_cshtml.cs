/*
 * Sets the shared layout that views under the Reporting area's Views folder start from before they
 * render.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;

    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // A view may still replace this layout by setting its own Layout.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
