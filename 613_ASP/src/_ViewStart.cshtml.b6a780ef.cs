/*
 * Sets the default layout for the views this view-start page covers. When executed, the page
 * assigns a shared layout path that views inherit. A second class holds a static method that
 * constructs the page and returns it as a plain object.
 */
namespace ASP {
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Http;
    using System.Web.Http.WebHost.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application instance to global_asax; the cast throws if the
        /// running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Runs before each view it covers; the Layout set here applies unless that view assigns
        /// its own.
        /// </summary>
        public override void Execute() {
            Layout = "~/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Http;
    using System.Web.Http.WebHost.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    
    
    /// <summary>
    /// With only a private constructor and a static method, the class is never instantiated and
    /// serves just to hold the creation method.
    /// </summary>
    internal class FastObjectFactory_app_web_xzmuzxyt {
        
        private FastObjectFactory_app_web_xzmuzxyt() {
        }
        
        /// <summary>
        /// Returns the new page typed as object, so a caller must cast it back to use page members.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
