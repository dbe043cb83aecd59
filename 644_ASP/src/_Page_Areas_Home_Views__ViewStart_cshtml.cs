/*
 * Runs before Home area views render and sets their default layout to the area's shared layout
 * page, which individual views can still override.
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
                // Direct cast, so it throws InvalidCastException if the running application object
                // is not a global_asax.
                return (global_asax)(this.Context.ApplicationInstance);
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
