/*
 * Assigns the shared layout for views in the Project area, since view start pages run before those
 * views render.
 */
namespace ASP
{
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
