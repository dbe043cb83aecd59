/*
 * Sets the default layout for views in the Admin area. The view-start page's Execute assigns a
 * shared layout path, and a separate internal class offers a static method that constructs that
 * page.
 */
namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so the cast throws if the
        /// running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The leading "~" makes the path relative to the application root.
            Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    /// <summary>
    /// The private constructor means no instances can be made, so only the static member is used.
    /// </summary>
    internal class FastObjectFactory_app_web_021vz3bs {
        private FastObjectFactory_app_web_021vz3bs() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
