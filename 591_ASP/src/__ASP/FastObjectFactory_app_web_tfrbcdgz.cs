/*
 * Holds a static method that builds a new Messaging-area view-start page, whose Execute points
 * that area's views at the Settings area's shared layout.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_tfrbcdgz {
        
        /// <summary>
        /// The private constructor blocks outside instantiation, so the class only holds its static
        /// factory method.
        /// </summary>
        private FastObjectFactory_app_web_tfrbcdgz() {
        }
        
        /// <summary>
        /// Auto-generated method
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
