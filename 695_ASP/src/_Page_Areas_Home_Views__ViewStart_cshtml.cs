/*
 * Sets the default layout for views in the Home area: MVC runs this start page before views under
 * that folder, and Execute assigns the shared layout path.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The "~" prefix resolves from the application root; a view can still replace this by
            // setting its own Layout.
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
