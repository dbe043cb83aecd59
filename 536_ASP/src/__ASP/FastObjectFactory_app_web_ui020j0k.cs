/*
 * Holds a private static creator that returns a new view-start page object on every call.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_ui020j0k
    {
        // Methods
        private FastObjectFactory_app_web_ui020j0k ()
        {
        }

        private static object Create_ASP__Page_Views__ViewStart_cshtml ()
        {
            return new ASP._Page_Views__ViewStart_cshtml ();
        }
    }
}
