/*
 * Sets the Admin area's shared layout as the Layout for this view-start page whenever Execute
 * runs.
 */
namespace ASP
{
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so an application instance that is not global_asax throws
                // InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
