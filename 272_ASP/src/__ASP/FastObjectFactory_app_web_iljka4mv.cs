/*
 * Holds a private static method that creates the Diagnostics view start page by calling its
 * constructor directly.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_iljka4mv {
        
        private FastObjectFactory_app_web_iljka4mv() {
        }
        
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
