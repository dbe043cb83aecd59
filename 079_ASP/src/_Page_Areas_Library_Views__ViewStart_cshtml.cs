/*
 * Gives the Library area's views their shared layout; MVC runs this start page before each view
 * there, and a view can still set its own Layout.
 */
namespace ASP
{
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application object is not a global_asax.
                return (global_asax) Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
