/*
 * Builds the Survey area view-start page object, whose Execute sets the shared Survey layout path.
 */
namespace __ASP
{
    internal class FastObjectFactory_app_web_dmjwltr3
    {

        /// <summary>
        /// Private, so this class is never instantiated; callers use only the static method.
        /// </summary>
        private FastObjectFactory_app_web_dmjwltr3()
        {
        }

        /// <summary>
        /// Returns a new page instance typed as object on each call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }

    }
}
