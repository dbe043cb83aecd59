/*
 * Gives views started by this page the Admin area's shared layout by setting the layout path when
 * Execute runs.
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
                // The cast throws if the running application object is some type other than
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
