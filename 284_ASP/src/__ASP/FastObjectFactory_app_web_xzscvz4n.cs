/*
 * Provides a static factory that returns a new Survey view start page through a direct constructor
 * call.
 */
namespace __ASP {
    using System.Data.Common;
    using System.Data.SqlClient;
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
    using ASP;
    
    internal class FastObjectFactory_app_web_xzscvz4n {
        /// <summary>
        /// The private constructor stops outside code from creating instances, so the class is
        /// reached only through its static method.
        /// </summary>
        private FastObjectFactory_app_web_xzscvz4n() {
        }

        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new _Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
