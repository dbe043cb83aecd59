/*
 * Points views that run this start page at the shared layout file, and provides a static method
 * that builds a new instance of that start page as a plain object.
 */
namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    using ASP;
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the context's application object to global_asax, so it throws InvalidCastException
        /// if the application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Views that run after this can still override Layout with their own value.
        /// </summary>
        public override void Execute() {
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Web.Mvc.Html;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    
    using ASP;
    
    
    internal class FastObjectFactory_app_web_c04g0emk {
        
        /// <summary>
        /// The private constructor blocks instances; only the static method is used.
        /// </summary>
        private FastObjectFactory_app_web_c04g0emk() {
        }
        
        /// <summary>
        /// Returns object, so callers must cast it back.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
