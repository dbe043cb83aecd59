/*
 * Holds one static factory method that returns a new instance of the notification header page,
 * typed as object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;

    
    internal class FastObjectFactory_app_web_swhxc4qk {
        
        /// <summary>
        /// The constructor is private, so the class cannot be instantiated and only holds its
        /// static method.
        /// </summary>
        private FastObjectFactory_app_web_swhxc4qk() {
        }

        /// <summary>
        /// Each call builds a fresh page object, and nothing in this class caches it.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
