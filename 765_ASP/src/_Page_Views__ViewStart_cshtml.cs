/*
 * Sets the shared layout for Razor views: as a ViewStartPage, its Execute runs before the views
 * under this folder and assigns the layout page they render inside.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// _Page_Views__ViewStart_cshtml
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// ApplicationInstance property
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object to global_asax; an application object of
                // any other type throws InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Execute method
        /// </summary>
        public override void Execute() {


            // The "~" path is resolved from the application root; a view can still set its own
            // Layout afterwards.
            this.Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
