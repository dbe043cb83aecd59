/*
 * Gives every view under the Admin area a shared default layout by setting it in a view-start page
 * that ASP.NET MVC runs before those views. A second namespace holds a factory that builds that
 * page by calling its constructor directly.
 */
namespace ASP {
    using System.Resources;
    using System.Runtime.CompilerServices;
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
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using MIVOLIXSOLUTION;
    using MIVOLIXSOLUTION.Models;
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

// The path is app-relative, and views under the Admin area inherit this layout unless they assign
// their own Layout.
Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_lsqlbv3e class.
    ///This class contains methods to create instances of MyTemplate derived types, without using reflection.
    ///</summary>
    internal class FastObjectFactory_app_web_lsqlbv3e {
        
        /// <summary>
        /// The private constructor blocks instances, so the factory is used only through its static
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_lsqlbv3e() {
        }
        
        /// <summary>
        /// Create a ASP.areas_admin_views__viewstart_cshtml instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
