/*
 * Each call creates and returns a new Project-area view-start page, typed as object; the private
 * constructor stops the holder class itself from being instantiated.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_s5hkqbca {
        
        private FastObjectFactory_app_web_s5hkqbca() {
        }
        
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            ASP._Page_Areas_Project_Views__ViewStart_cshtml result = new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
            return result;
        }
    }
}
