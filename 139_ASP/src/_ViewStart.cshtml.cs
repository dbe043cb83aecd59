/*
 * Assigns a layout before views run, pointing them at the shared layout file in the Settings area.
 */
namespace ASP
{
    using System.Web;
    using System.Web.WebPages;

    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // The direct cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
