/*
 * Builds each of the two offline messaging view pages with a plain constructor call through
 * private static methods. The private constructor stops the factory class itself from being
 * instantiated.
 */
namespace __ASP
{
    using System;

    internal class FastObjectFactory_app_web_d53ngkex
    {
        private FastObjectFactory_app_web_d53ngkex()
        {
        }

        private static Object Create_ASP__Page_Areas_Messaging_Views_Offline_MessageEditor_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Offline_MessageEditor_cshtml();
        }
        private static Object Create_ASP__Page_Areas_Messaging_Views_Offline_Index_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Offline_Index_cshtml();
        }
    }
}
