/*
 * Sets the shared layout for views in the Reporting area: when the view-start page runs, Execute
 * assigns the layout path that those views render inside. A typed property also exposes the
 * running application object as global_asax.
 */
namespace ASP {
    using System.Data.Linq;
    using System.Drawing.Drawing2D;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using AppManageCal.Models;
    using AppManageCal.Controllers;
    using System.Web.WebPages.Html;
    using System.Web.Routing;
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        #line hidden

        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {

            // The leading tilde makes the path relative to the application root, not to this
            // page's folder.
            Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

        }
    }
}
