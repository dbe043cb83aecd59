/*
 * Sets the default layout for views in the Settings area, running as a view-start page before each
 * of those views renders.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using InShape_V0._1.Areas.Settings;
    using InShape_V0._1.Models;
    using InShape_V0._1.Security;
    using InShape_V0._1.Utilities;

    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// Casts the request's application object to global_asax; if the running application is
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // App-relative path; a view can still override it by assigning its own Layout.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
