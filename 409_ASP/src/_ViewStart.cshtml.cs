/*
 * Runs before the views it covers and points them at the shared layout page under the Settings
 * area.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
