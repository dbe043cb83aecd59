/*
 * Assigns the shared layout path that MVC views pick up from this view-start page when they
 * render.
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
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The "~" prefix resolves against the application root, not this file's folder.
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
