/*
 * Holds a static method that constructs the Home area view start page; the private constructor
 * prevents creating the factory itself.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_wskfrv0c
    {
        private FastObjectFactory_app_web_wskfrv0c()
        {
        }

        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
