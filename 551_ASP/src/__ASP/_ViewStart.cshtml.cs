#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_x1bqdozx
    /// </summary>
    internal class FastObjectFactory_app_web_x1bqdozx
    {
        
        /// <summary>
        /// Private constructor to prevent instantiation
        /// </summary>
        private FastObjectFactory_app_web_x1bqdozx()
        {
        }
        
        /// <summary>
        /// Create an instance of the ASP._Page_Views_Respondent_Quit_cshtml class
        /// </summary>
            private static object Create_ASP__Page_Views_Respondent_Quit_cshtml()
        {
                // Returns the page as object so callers can create it without a compile-time
                // reference to the page type; each call builds a new instance.
                return new ASP._Page_Views_Respondent_Quit_cshtml();
        }

    }
}

#pragma warning restore 1591
