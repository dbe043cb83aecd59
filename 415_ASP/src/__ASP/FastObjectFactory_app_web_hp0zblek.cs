/*
 * Holds a private static factory method that builds the SystemNotification view-start page, while
 * the private constructor blocks instances of the holder.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_hp0zblek {
        
        private FastObjectFactory_app_web_hp0zblek() {
        }
        
        /// <summary>
        /// Create Method for the _Page_Areas_SystemNotification_Views__ViewStart_cshtml Compiled View
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            // Each call returns a fresh page object, with none cached.
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
