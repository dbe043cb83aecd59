/*
 * Assigns the shared layout to Razor views as an MVC view-start page, which runs before the views
 * it covers render.
 */
namespace ASP {
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The "~" prefix resolves from the application root; a view may still set its own
            // Layout.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
