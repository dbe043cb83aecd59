/*
 * Runs before the Portal area's views and gives each of them the shared site layout under
 * Views/Shared.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance => ((global_asax)(this.Context.ApplicationInstance));

        public override void Execute() {

            Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
