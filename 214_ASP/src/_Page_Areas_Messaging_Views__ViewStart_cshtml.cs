/*
 * Sets the Settings area's shared layout as the default for every Messaging area view, because
 * Razor runs this start page before each view in that folder.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
public override void Execute() {
            
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
