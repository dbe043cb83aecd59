/*
 * Wraps one static method that builds a new view start page, behind a private constructor so the
 * class is never instantiated.
 */
namespace __ASP {
    using System.Security.Cryptography;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    internal class FastObjectFactory_app_web_kkdrhugp {
        private FastObjectFactory_app_web_kkdrhugp() {
        }
        /// <summary>
        /// Each call returns a fresh page object with no shared state, so no caller sees another's
        /// Layout assignment.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
