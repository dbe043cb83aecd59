/*
 * Sets the shared layout for Library-area views through a Razor view start page, and adds a
 * separate factory class whose static method builds new instances of that page. When Razor runs
 * the start page, Execute only assigns the layout path; views rendered after it use that layout
 * unless they set their own.
 */
namespace ASP {
    using System.Data.SqlClient;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Profile;
    using System.Web.Preview;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.DataVisualization;
    using System.Web.UI.WebControls.DataVisualization.Charting;
    using System.Web.Handlers;
    using System.Web.Mvc;
    using System.Web.Helpers;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Script.Serialization;
    using System.Web.WebPages;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Narrows the running application object to global_asax with an explicit cast, so it
        /// throws InvalidCastException if the application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // The leading "~/" makes the path relative to the application root, not to the
            // requesting view's folder.
            Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
        }
    }
}

namespace __ASP {
    using System.Data.SqlClient;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Profile;
    using System.Web.Preview;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.DataVisualization;
    using System.Web.UI.WebControls.DataVisualization.Charting;
    using System.Web.Handlers;
    using System.Web.Mvc;
    
    /// <summary>
    /// The private constructor blocks instances, so the factory is used only through its static
    /// member.
    /// </summary>
    internal class FastObjectFactory_app_web_wue535gf {
        private FastObjectFactory_app_web_wue535gf() {
        }
        /// <summary>
        /// Returns a fresh page on each call; nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
