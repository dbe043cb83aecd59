/*
 * Sets the default layout for views in the Home area: the view-start page assigns a shared layout
 * path when it executes, and a separate factory method builds that page directly.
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
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.AspNet.Identity;
    
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax; the cast throws if the running
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
    // The tilde resolves against the application root, so the same layout file is found from any
    // view in the area.
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_2dzonper {
        
        private FastObjectFactory_app_web_2dzonper() {
        }

        /// <summary>
        /// Builds the page through its parameterless constructor and returns it as object, so
        /// callers must cast it back.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
