/*
 * Assigns the Diagnostics area's shared layout to the views that this start page runs before.
 */
namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() { }
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

        public override void Execute()
        {
            // The "~" prefix resolves the path from the application root.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
