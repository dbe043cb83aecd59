/*
 * Assigns one shared layout to the views of the Survey area: when the view-start page runs,
 * Execute sets the layout path, and a static method creates the page instance.
 */
namespace ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.WebPages.Html;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages.Instrumentation;
    
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The "~" makes the path relative to the application root rather than to the view's
            // folder.
            Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_xxkdohd1 {
        private FastObjectFactory_app_web_xxkdohd1() { }
        
        /// <summary>
        /// Builds a fresh page with its parameterless constructor on each call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
