/*
 * Makes views that run this start page render inside the shared Admin layout by assigning its path
 * when executed.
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
                // The explicit cast throws if the running application instance is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
