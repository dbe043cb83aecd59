/*
 * Gives views in the Portal area's Views folder the site's shared layout: ASP.NET MVC runs this
 * start page before those views, and Execute sets the layout that a view keeps unless it sets its
 * own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using OpenLawOffice.WebClient;
    using OpenLawOffice.WebClient.Helpers;
    using System.Web.Helpers;
    using System.Web.Routing;
    using System.Web.Security;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Portal/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The "~" makes the path relative to the application root, so Portal views use the
            // site-wide layout.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
