/*
 * Sets the shared layout for views in the Project area: the view start page's Execute assigns a
 * layout path, and a separate factory class offers a static method that builds that page.
 */
using System.Web.WebPages;
using System.Web.Mvc;
using System.Web.Mvc.Ajax; 
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace ASP {
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {

    // The path is app-relative, so "~" resolves to the application root wherever the site is
    // hosted.
    Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";

    }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.SessionState;
    
    internal class FastObjectFactory_app_web_1tc0c0mc {
        
        private FastObjectFactory_app_web_1tc0c0mc() {
        }
        
        /// <summary>
        /// Returns a new page through its empty constructor; nothing else is set up here.
        /// </summary>
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
