namespace ASP {
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // Views in this area render inside the Settings area's shared layout.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
