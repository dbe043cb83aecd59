/*
 * Sets a shared layout for the Razor views this start page runs before, so they render inside that
 * layout page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        /// <summary>
        /// Casts the request's application object to global_asax; the cast throws if the
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // The app-relative path points into the Settings area's shared views folder.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
