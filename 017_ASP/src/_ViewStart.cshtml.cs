/*
 * Runs before each view under it renders and sets the layout page those views use unless they set
 * their own.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // The "~" path starts at the site root, so this layout comes from the Settings area's shared
    // views.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
