/*
 * Holds one static method that returns a new instance of the shared main header page class on each
 * call.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_xbjuj3b5 {
        
        /// <summary>
        /// The private constructor blocks instances from outside the class.
        /// </summary>
        private FastObjectFactory_app_web_xbjuj3b5() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
