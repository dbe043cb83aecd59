/*
 * A static method builds new view-start page instances; the private constructor blocks creating
 * the factory itself.
 */
namespace __ASP
{
    class FastObjectFactory_app_web_1nmtravp
    {
        FastObjectFactory_app_web_1nmtravp()
        {
        }

        static object Create_ASP__Page_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
