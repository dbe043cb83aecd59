/*
 * Sets the Home area's shared layout as the default layout for the views that run this view-start
 * page.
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
                // Casts the running application to global_asax, and throws if it is another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
