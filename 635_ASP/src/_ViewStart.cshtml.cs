/*
 * Sets the shared layout page that Razor views in the Project area use when this view start page
 * runs.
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
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            // The "~" prefix makes the layout path relative to the application root.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
