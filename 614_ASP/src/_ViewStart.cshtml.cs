/*
 * Runs before MVC views render and sets every view's default layout to the shared layout page.
 */
namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the running application
                // instance is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
