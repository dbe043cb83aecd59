/*
 * Gives every view under the Home area a shared layout: MVC runs this page before each of those
 * views renders, so a view gets this layout unless it sets its own.
 */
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

namespace ASP {
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A failed cast throws InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // "~" resolves from the application root.
            this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
