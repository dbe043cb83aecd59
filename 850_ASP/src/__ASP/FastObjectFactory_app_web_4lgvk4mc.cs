/*
 * Static factory that builds the view-start page by a direct constructor call; its private
 * constructor stops the factory itself from being instantiated.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_4lgvk4mc {
        
        private FastObjectFactory_app_web_4lgvk4mc() {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
