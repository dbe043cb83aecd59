/*
 * Sets the default layout for views in the Reporting area: MVC runs this view-start page before
 * rendering each view there, and Execute assigns the shared Reporting layout path.
 */
namespace ASP {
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
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The path starts at the application root (~), so it resolves the same from any view
            // folder this start page covers.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
