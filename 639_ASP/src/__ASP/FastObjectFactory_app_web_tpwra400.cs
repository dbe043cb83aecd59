/*
 * Supplies a static method that returns a new instance of the Messaging area's shared main header
 * page class.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_tpwra400 {
        
        /// <summary>
        /// The private constructor keeps other types from creating instances of this class.
        /// </summary>
        private FastObjectFactory_app_web_tpwra400() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new global::ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
