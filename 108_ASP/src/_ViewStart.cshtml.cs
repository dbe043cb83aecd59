/*
 * Sets the shared layout page that views under the Library area's Views folder use, applied by MVC
 * before each such view renders.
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
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}
