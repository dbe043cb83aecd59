/*
 * Holds a static method that creates the view-start page through a plain constructor call; the
 * private constructor blocks creating instances from outside this class.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    
    internal class FastObjectFactory_app_web_gt0qnnnf {
        private FastObjectFactory_app_web_gt0qnnnf() {
        }

        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
