namespace __ASP {
    /// <summary>
    /// FastObjectFactory_app_web_jzxg0mhp class.
    /// 
    /// This class contains methods to invoke a constructor without reflection.
    /// </summary>
    internal class FastObjectFactory_app_web_jzxg0mhp {
        
        /// <summary>
        /// Private constructor: the class only holds static creators.
        /// </summary>
        private FastObjectFactory_app_web_jzxg0mhp() {
        }
        
        /// <summary>
        /// Builds the admin-area view start page with a direct constructor call, so no reflection
        /// lookup happens per request.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
