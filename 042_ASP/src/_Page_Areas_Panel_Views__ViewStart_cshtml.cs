/*
 * Sets the shared Panel layout as the default for views in the Panel area; MVC runs this start
 * page before each view renders.
 */
namespace ASP {
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

        }
    }
}
