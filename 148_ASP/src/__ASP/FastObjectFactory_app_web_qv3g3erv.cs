/*
 * Wraps a static method that creates a new Quit view page; the private constructor blocks
 * instances.
 */
namespace __ASP {

    internal class FastObjectFactory_app_web_qv3g3erv {
        private FastObjectFactory_app_web_qv3g3erv() {}
        
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
