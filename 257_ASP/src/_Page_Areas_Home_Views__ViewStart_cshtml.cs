/*
 * Sets the shared layout for views in the Home area; MVC runs this start page's Execute before
 * each view there renders, so views get this layout unless they set their own.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax and throws InvalidCastException if
        /// it is another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // A path from the application root (~).
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

        }
    }
}
