/*
 * Holds two parameterless static methods, each constructing one of the two task view page types
 * and returning it as object. The private constructor prevents instances, so only the static
 * methods produce pages.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    /// FastObjectFactory_app_web_jogtlv2f
    /// </summary>
    internal class FastObjectFactory_app_web_jogtlv2f
    {
        
        private FastObjectFactory_app_web_jogtlv2f()
        {
        }
        private static object Create_ASP__Page_Areas_Project_Views_Tasks_Index_cshtml()
        {
            return new ASP._Page_Areas_Project_Views_Tasks_Index_cshtml();
        }
        private static object Create_ASP__Page_Areas_Project_Views_Tasks_TaskHistory_cshtml()
        {
            return new ASP._Page_Areas_Project_Views_Tasks_TaskHistory_cshtml();
        }
    }
}
#pragma warning restore 1591
