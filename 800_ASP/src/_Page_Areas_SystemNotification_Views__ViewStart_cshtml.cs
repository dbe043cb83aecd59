/*
 * Sets the default layout that views under this folder render inside, unless a view assigns its
 * own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The path points into the Settings area's shared folder.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
