/*
 * Gives views in the Settings area their shared layout, as an MVC view start page that runs before
 * those views.
 */
namespace ASP
{
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Settings_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // App-relative path; a view that sets its own Layout overrides this.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
