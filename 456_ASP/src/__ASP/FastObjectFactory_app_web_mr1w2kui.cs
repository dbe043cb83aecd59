/*
 * Creates instances of the view-start page class. A static method calls the class's parameterless
 * constructor directly and returns the new page as a plain object.
 */
namespace __ASP {
    using System.Drawing.Imaging;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Http.Description;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    internal class FastObjectFactory_app_web_mr1w2kui {

        /// <summary>
        /// The private constructor stops code outside the class from creating instances of it.
        /// </summary>
        private FastObjectFactory_app_web_mr1w2kui() {
        }

        /// <summary>
        /// Each call returns a new page object. Returning object means the caller does not need the
        /// page type to receive it.
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            ASP._Page_Views__ViewStart_cshtml result;
            result = new ASP._Page_Views__ViewStart_cshtml();
            return result;
        }
    }
}
