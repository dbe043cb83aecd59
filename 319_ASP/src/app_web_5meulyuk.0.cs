/*
 * Makes views under the Settings area use a shared layout by assigning Layout when this view-start
 * page executes, and supplies a static method that builds a new instance of that page.
 */
namespace ASP {
    public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        public _Page_Areas_Settings_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the request's application object is not
                // a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The "~" prefix resolves from the application root.
            this.Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}


namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;

    
    internal class FastObjectFactory_app_web_5meulyuk {
        
        private FastObjectFactory_app_web_5meulyuk() {
        }

        /// <summary>
        /// Each call returns a new page instance; nothing is cached or shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
