/*
 * Holds a factory method that builds the view start page directly with new; the private
 * constructor blocks instances.
 */
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_ri03t4tv {
        
        private FastObjectFactory_app_web_ri03t4tv() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
