/*
 * Holds a factory method that builds the Messaging area's shared main-header view page, which
 * writes the page header for the current session.
 */
namespace __ASP
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI;
    using System.Web.WebPages;

    internal class FastObjectFactory_app_web_zf4nl3kr
    {
        /// <summary>
        /// Private, so code outside this class cannot create it; the factory method is static.
        /// </summary>
        private FastObjectFactory_app_web_zf4nl3kr()
        {
        }

        /// <summary>
        /// Each call returns a fresh page instance, typed only as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
