/*
 * A private static method returns a new view start page, and the private constructor blocks
 * instances.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_2fsy521t {
        private FastObjectFactory_app_web_2fsy521t() {}

        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
