/*
 * Builds a new Messaging main-header view page and returns it as a plain object.
 */
#pragma warning disable 1591

namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_lytx2d1r
    ///</summary>
    internal class FastObjectFactory_app_web_lytx2d1r
    {
        /// <summary>
        /// Private, so code outside this class cannot create instances of it.
        /// </summary>
        private FastObjectFactory_app_web_lytx2d1r()
        {
        }

        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}

#pragma warning restore 1591
