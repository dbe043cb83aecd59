/*
 * Builds new instances of the Messaging header view page through a private static method; the
 * private constructor blocks instantiation.
 */
namespace __ASP {

    using System;

    internal class FastObjectFactory_app_web_ddpwq1md {
        
        private FastObjectFactory_app_web_ddpwq1md() {
        }
        
        private static System.Object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
