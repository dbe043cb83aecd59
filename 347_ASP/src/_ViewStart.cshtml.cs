/*
 * Assigns a shared layout path as the default layout for views started by this page.
 */
namespace ASP
{
    public class _Page_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global::global_asax @ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not
                // global_asax.
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
