/*
 * Builds the Home area view-start page through a static method that calls its constructor directly
 * and returns the page typed as object.
 */
namespace __ASP {
    using System.Data.Entity;
    using System.Data.SqlClient;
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
    
    internal class FastObjectFactory_app_web_djjmxclr {
        /// <summary>
        /// The private constructor stops instances from being created, since the only other member
        /// is static.
        /// </summary>
        private FastObjectFactory_app_web_djjmxclr() {
        }
        /// <summary>
        /// Creates a new page on every call, and callers must cast the result back.
        /// </summary>
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
