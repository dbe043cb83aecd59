/*
 * Holds a private static method that creates the Settings view-start page.
 */
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_qjt0misx {
        
        /// <summary>
        /// The private constructor stops instances of this class.
        /// </summary>
        private FastObjectFactory_app_web_qjt0misx() {
        }
        
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
