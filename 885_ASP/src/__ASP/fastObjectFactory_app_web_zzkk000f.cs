/*
 * Each call of the private static method creates a new instance of the client-setting editor page.
 * The private constructor stops the holder class from being instantiated.
 */
namespace __ASP {
    
    using ASP;
    
    
    internal class FastObjectFactory_app_web_zzkk000f {
        
        private FastObjectFactory_app_web_zzkk000f() {
        }
        
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
