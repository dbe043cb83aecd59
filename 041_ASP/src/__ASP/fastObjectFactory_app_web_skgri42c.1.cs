/*
 * Holds a static method that creates the portal area's view-start page by calling its constructor
 * directly.
 */
namespace __ASP {
    #pragma warning disable 1591

    
    #pragma warning disable 1591

    
    #line hidden
    internal class FastObjectFactory_app_web_skgri42c {
        
        /// <summary>
        /// The private constructor blocks creating instances of this class.
        /// </summary>
        private FastObjectFactory_app_web_skgri42c() {
        }
        
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
