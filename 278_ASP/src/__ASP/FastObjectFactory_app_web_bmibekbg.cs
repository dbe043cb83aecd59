/*
 * Supplies a static method that creates a new Library area view-start page, the page whose Execute
 * sets that area's shared layout for its views.
 */
namespace __ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;

    internal class FastObjectFactory_app_web_bmibekbg
    {
        /// <summary>
        /// The private constructor blocks instances, so creation goes only through the static
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_bmibekbg() {}
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
        	return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
