/*
 * Points views in the Reporting area at that area's own shared layout before they render.
 */
namespace ASP {
    using System.Security.Principal;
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
    using SMARTS.Models;
    using static SMARTS.Models.SiteVariables;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object to the site's global_asax type, so callers
                // get its members without casting; any other instance type throws
                // InvalidCastException.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The leading ~ resolves from the application root, and a view that sets its own
            // Layout overrides this default.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
