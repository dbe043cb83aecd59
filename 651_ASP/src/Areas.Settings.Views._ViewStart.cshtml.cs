/*
 * Gives every view under the Settings area its shared layout, because MVC runs this start page
 * before each view there; a view can still set its own Layout.
 */
#pragma warning disable 1591

namespace ASP {
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
