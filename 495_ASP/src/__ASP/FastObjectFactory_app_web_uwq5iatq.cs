/*
 * Holds a private factory method that returns a new view-start page, and a private constructor
 * that keeps the class from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;
    
    
    internal class FastObjectFactory_app_web_uwq5iatq {
        
        private FastObjectFactory_app_web_uwq5iatq() {
        }

        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
