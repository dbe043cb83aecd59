/*
 * Creates the Reporting view start page through a private static method; the private constructor
 * stops this holder class from being instantiated.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_2napxt4v
    {
        private FastObjectFactory_app_web_2napxt4v()
        {
        }
        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }
    }
}
