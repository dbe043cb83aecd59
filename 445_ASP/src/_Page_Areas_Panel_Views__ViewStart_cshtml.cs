/*
 * Sets the Panel area's shared layout as the default for its views, since MVC runs this start page
 * before rendering each view there.
 */
namespace ASP {
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        public _Page_Areas_Panel_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // A view can still replace this by setting its own Layout.
            this.Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
