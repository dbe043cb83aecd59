/*
 * Offers a private static method that builds a fresh Quit view page; the private constructor
 * blocks creating the factory itself.
 */
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_tu21pcyv {
        
        private FastObjectFactory_app_web_tu21pcyv() {
        }
        
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
