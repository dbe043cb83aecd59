/*
 * Holds a static factory method that builds a new Portal view-start page; the private constructor
 * stops code outside the class from creating the factory itself.
 */
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_34xgrrbq {

        private FastObjectFactory_app_web_34xgrrbq() {
        }
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
