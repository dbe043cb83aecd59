/*
 * A class with only a private constructor holds a static method that returns a new main header
 * page object on each call.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_4qdrvr4c
    {
        private FastObjectFactory_app_web_4qdrvr4c() { }

        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new global::ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
