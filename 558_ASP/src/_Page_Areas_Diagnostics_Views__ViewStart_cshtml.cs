/*
 * Runs before views as an MVC start page and gives them the shared Diagnostics layout as their
 * default.
 */
namespace ASP
{
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object to global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
