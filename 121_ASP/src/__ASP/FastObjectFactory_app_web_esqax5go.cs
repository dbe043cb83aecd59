/*
 * Holds a static method that returns a new Settings area view-start page.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_esqax5go
    {
        /// <summary>
        /// A private constructor keeps the class from being instantiated outside itself.
        /// </summary>
        private FastObjectFactory_app_web_esqax5go()
        {
        }
        private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
        }
    }
}
