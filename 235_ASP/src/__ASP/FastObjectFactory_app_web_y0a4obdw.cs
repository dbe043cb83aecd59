/*
 * Holds a static factory method that builds the Settings view-start page through its parameterless
 * constructor.
 */
namespace __ASP {
    internal sealed class FastObjectFactory_app_web_y0a4obdw {
        
        private FastObjectFactory_app_web_y0a4obdw() {
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
