/*
 * Sets the default layout for MVC Razor views: as a view-start page, its Execute runs before the
 * views it applies to and assigns a shared layout path, which a view can still override by setting
 * its own Layout.
 */
namespace ASP {
    using System.Data.Common;
    using System.Data.Linq;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.ComponentModel.DataAnnotations;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Instrumentation;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using WebMatrix.Data;
    using WebMatrix.WebData;


    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        /// <summary>
        /// Casts the running application to global_asax, so reading this throws
        /// InvalidCastException if the current application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // The tilde makes the path app-relative, so it resolves from the application root
            // regardless of the view's folder.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
