/*
 * Provides a static method that returns a new admin view-start page; the private constructor
 * blocks instantiation of the holder.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_1nxvakh4
    {
        private FastObjectFactory_app_web_1nxvakh4()
        {
        }
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
