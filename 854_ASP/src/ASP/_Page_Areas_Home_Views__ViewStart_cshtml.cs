/*
 * Gives every view in the Home area its default layout. Execute runs before a view's own code and
 * assigns the shared _Layout page, so a view that sets Layout itself replaces this value.
 */
namespace ASP {
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object to global_asax. If it is some other type,
                // an InvalidCastException is thrown.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            this.Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
