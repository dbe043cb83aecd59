/*
 * Holds a static factory that builds the Project area view start page with a plain constructor
 * call; the private constructor keeps the holder itself from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using ASP;
    
    
    internal class FastObjectFactory_app_web_zuqvnknt {
        
        private FastObjectFactory_app_web_zuqvnknt() {
        }
        
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            // Each call returns a new instance.
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
