/*
 * Sets the layout for views in the Settings area: MVC runs this start page's Execute before each
 * view there, so they render inside the area's shared layout.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages.Html;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax, and throws InvalidCastException if
        /// it is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // "~" resolves from the application root, and a view can still replace this by setting
            // Layout itself.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
