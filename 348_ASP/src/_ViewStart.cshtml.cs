/*
 * Sets the default layout to the Settings area's shared layout page before views that start from
 * it render.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Throws InvalidCastException if the application instance isn't global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
