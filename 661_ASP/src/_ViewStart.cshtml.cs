/*
 * Sets the Panel area's shared layout when executed, so views rendered after this start page use
 * that layout.
 */
namespace ASP {

    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // This cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            this.Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
