/*
 * Builds the Diagnostics view-start page through a static method that calls its constructor
 * directly.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    
    internal class FastObjectFactory_app_web_tosoob3c {
        
        private FastObjectFactory_app_web_tosoob3c() {
        }
        
        /// <summary>
        /// Returns object, so callers must cast the result.
        /// </summary>
        static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
