/*
 * Holds a private static method that builds a new Reporting view-start page through its
 * parameterless constructor.
 */
namespace __ASP {
    using AppManageCal.Models;
    
    internal class FastObjectFactory_app_web_2lr4ewyo {
        private FastObjectFactory_app_web_2lr4ewyo() {
        }
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
