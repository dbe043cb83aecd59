/*
 * Sets the layout for views in the Portal area: Execute runs before each view there and assigns
 * the shared layout path.
 */
namespace ASP {
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
    // Points to the root shared layout, not one inside the area.
    Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
