/*
 * A class with only a private constructor, so it cannot be instantiated, whose static method
 * builds a fresh Portal view start page on every call.
 */
namespace __ASP {
    using System.Dynamic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages.Scope;
    
    
    internal class FastObjectFactory_app_web_swatjvk2 {
        
        private FastObjectFactory_app_web_swatjvk2() {
        }
        
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
