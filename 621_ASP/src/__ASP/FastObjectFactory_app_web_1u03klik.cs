/*
 * The private constructor blocks instances, and the static method returns a new Reporting
 * view-start page on each call.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_1u03klik
    {
        private FastObjectFactory_app_web_1u03klik()
        {
        }

        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
