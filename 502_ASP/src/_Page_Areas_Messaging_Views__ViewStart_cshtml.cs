/*
 * Runs ahead of each view under the Messaging area's Views folder and gives those views the
 * Settings area's shared layout by default.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax, so any other application type would
        /// throw InvalidCastException here.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
	// A view can still replace this default by assigning its own Layout.
	Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
