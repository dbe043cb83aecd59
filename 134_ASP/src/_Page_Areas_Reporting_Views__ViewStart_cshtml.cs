/*
 * Gives the Reporting area's views a common layout: as a view start page, its Execute runs before
 * each view there and sets Layout, which a view can still replace by setting its own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Reporting_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            this.Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";
        }
    }
}
