/*
 * Runs before each Razor view under the Messaging area's Views folder and sets the layout page
 * those views render inside.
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
    using WebGrease;

    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // Casts the request's application object to global_asax, which throws
                // InvalidCastException if it is another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // A view that assigns its own Layout overrides this value.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
