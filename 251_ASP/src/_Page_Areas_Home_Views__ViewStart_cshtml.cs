/*
 * Gives views in the Home area a default layout by setting Layout when this view-start page
 * executes.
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
                // A direct cast, so an application instance that is not global_asax throws
                // InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
#pragma warning restore 1591
