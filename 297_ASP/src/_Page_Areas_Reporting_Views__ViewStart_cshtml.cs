/*
 * Assigns the Reporting area's shared layout as the default layout for views under this folder
 * whenever MVC runs this view-start page.
 */
namespace ASP
{
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the application instance is
                // another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            this.Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
