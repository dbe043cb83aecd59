/*
 * Provides a static holder with one private factory method that constructs the main-header view
 * page, returning it typed as object.
 */
namespace __ASP {
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Caching;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
internal class FastObjectFactory_app_web_lhtv2ouc
    {
        /// <summary>
        /// The private constructor stops other types from creating instances of this holder.
        /// </summary>
        private FastObjectFactory_app_web_lhtv2ouc() { }
        
        /// <summary>
        /// Each call builds a separate page instance.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
