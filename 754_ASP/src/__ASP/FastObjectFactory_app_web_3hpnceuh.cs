/*
 * A private static method builds the Reporting view-start page through its parameterless
 * constructor.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_3hpnceuh {
        private FastObjectFactory_app_web_3hpnceuh() {
        }
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
