/*
 * Runs before each view in the Home area and gives it the shared Home layout, which a view can
 * still replace by setting its own.
 */
namespace ASP {
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the running application instance is not a
                // global_asax.
                return (global_asax)(((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance);
            }
        }
        public override void Execute() {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
