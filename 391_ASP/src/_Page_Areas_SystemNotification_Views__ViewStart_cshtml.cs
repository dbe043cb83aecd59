/*
 * Sets the layout for views under the SystemNotification area by pointing them at the Settings
 * area's shared layout, since MVC runs this view-start page before each view in that folder.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// The cast fails if the running application object isn't a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
      public override void Execute() {
            
   // The path is app-relative, so it reaches into the Settings area.
   Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml"; 

        }
    }
}
#pragma warning restore 1591
