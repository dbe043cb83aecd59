/*
 * Assigns the Home area's shared layout path when this view-start page executes, so views rendered
 * under it use that layout.
 */
namespace ASP
{
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
