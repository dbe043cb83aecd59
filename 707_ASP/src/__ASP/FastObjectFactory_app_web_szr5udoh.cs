/*
 * Holds a static factory method that builds a new header view instance; the private constructor
 * stops other classes from creating this holder.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_szr5udoh
    {
        private FastObjectFactory_app_web_szr5udoh()
        {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
