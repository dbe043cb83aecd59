/*
 * Holds a static factory that creates the header view page; the private constructor stops the
 * class itself from being instantiated.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_hvcecv0k
    /// </summary>
    internal class FastObjectFactory_app_web_hvcecv0k
    {
        private FastObjectFactory_app_web_hvcecv0k()
        {
        }
        /// <summary>
        /// Each call builds a fresh page and returns it typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml result = new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
            return result;
        }
    }
}
#pragma warning restore 1591
