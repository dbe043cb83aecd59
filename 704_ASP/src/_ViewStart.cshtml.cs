/*
 * Runs before each Admin area view and gives it the area's shared layout as its default.
 */
namespace ASP
{
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;

        public override void Execute()
        {
            // A view can still override this by assigning its own Layout.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
