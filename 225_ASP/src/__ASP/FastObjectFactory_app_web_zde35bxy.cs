/*
 * Holds a static factory method that builds the SystemNotification view-start page; the private
 * constructor prevents instances of the holder.
 */
namespace __ASP
{
    
    
    internal class FastObjectFactory_app_web_zde35bxy
    {
        
        private FastObjectFactory_app_web_zde35bxy()
        {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
