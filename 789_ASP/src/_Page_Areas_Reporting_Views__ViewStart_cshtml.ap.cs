/*
 * Sets the default layout for Reporting area views: MVC runs this view-start page before those
 * views render, and Execute assigns the shared Reporting layout path.
 */
namespace ASP {
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object isn't global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
   // "~" resolves from the application root.
   Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        }
    }
}
