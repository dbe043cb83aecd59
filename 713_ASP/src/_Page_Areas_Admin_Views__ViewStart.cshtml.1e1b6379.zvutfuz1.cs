/*
 * Runs before each view it covers in the Admin area and sets the shared layout those views render
 * inside.
 */
namespace ASP {
    using System.Diagnostics.CodeAnalysis;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax, giving typed access to
        /// it; the cast throws InvalidCastException if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

// The leading tilde resolves from the application root, so the path works from any view folder.
Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

        }
    }
}
