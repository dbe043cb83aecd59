/*
 * Runs before the views it governs and gives them a default layout page, which each view can still
 * override.
 */
namespace ASP
{
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            // The leading ~ resolves the path from the application root.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
