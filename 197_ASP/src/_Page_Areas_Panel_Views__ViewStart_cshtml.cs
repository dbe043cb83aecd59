/*
 * Makes the Panel area's shared layout the default layout for views that use this view-start page.
 */
namespace ASP {
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
