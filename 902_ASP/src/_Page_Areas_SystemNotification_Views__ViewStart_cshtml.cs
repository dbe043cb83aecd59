/*
 * Runs before each SystemNotification area view and sets its Layout, so those views render inside
 * the Settings area's shared layout.
 */
namespace ASP
{
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

        public override void Execute()
        {
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
