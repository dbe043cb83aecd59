/*
 * Private static factory that returns a new view-start page by direct construction; the private
 * constructor stops anyone creating instances.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_k5pokn0u
    {
        private FastObjectFactory_app_web_k5pokn0u()
        {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
