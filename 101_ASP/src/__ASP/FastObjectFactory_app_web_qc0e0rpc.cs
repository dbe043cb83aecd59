/*
 * Builds view-start page instances through a static method, and the private constructor stops the
 * holder class itself from being created.
 */
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_qc0e0rpc {
        
        private FastObjectFactory_app_web_qc0e0rpc() {
        }
        
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
