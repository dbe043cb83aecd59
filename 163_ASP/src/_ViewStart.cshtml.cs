/*
 * Assigns the Settings area's shared layout to views under it, since MVC runs this start page's
 * Execute before each view renders.
 */
namespace ASP {
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so it throws if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
