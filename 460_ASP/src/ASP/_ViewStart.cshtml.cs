/*
 * Assigns the Reporting area's shared layout; MVC runs this start page before each view in that
 * folder tree, so those views render inside it.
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
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
