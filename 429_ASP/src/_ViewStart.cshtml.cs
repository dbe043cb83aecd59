/*
 * Sets the layout used by views in the Admin area: when the view-start page runs, Execute assigns
 * the Admin shared layout path. A separate factory class can build instances of this page.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using eBusiness_MVC;
    using System.Net.Http;
    
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Admin_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the explicit cast throws
        /// if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {


 // The "~" makes the layout path relative to the application root.
 Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml"; 
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_jl3alf52 {
        
        private FastObjectFactory_app_web_jl3alf52() {
        }
        
        /// <summary>
        /// Each call builds a new page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
