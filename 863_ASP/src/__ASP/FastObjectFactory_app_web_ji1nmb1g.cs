/*
 * Holds a static method that returns a new Quit view page on each call.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_ji1nmb1g {
        
        private FastObjectFactory_app_web_ji1nmb1g() {
        }
        
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
