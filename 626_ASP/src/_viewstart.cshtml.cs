/*
 * Sets the default Razor layout for MVC views through a view-start page, and adds a factory method
 * that constructs that page. The page subclass stores a layout path in Execute, and the factory in
 * the second namespace only calls its parameterless constructor and returns the result as object.
 */
namespace ASP {
    using System.Data.SqlClient;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Adapters;

    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }

            /// <summary>
            /// Casts the current request's application object to global_asax, so reading this
            /// throws InvalidCastException if the running application is another type.
            /// </summary>
            protected global_asax ApplicationInstance {
            get {
                return    ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            // The leading "~" resolves against the application root. A view may still assign its
            // own Layout after this runs.
            this.Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Linq.Expressions;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.MobileControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI.WebControls.Adapters;

    internal class FastObjectFactory_app_web_54gkiopp {
        private FastObjectFactory_app_web_54gkiopp() {
        }

        /// <summary>
        /// Creates a new instance of the specified type
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            // The result is typed object, so callers must cast it back to the page type.
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
