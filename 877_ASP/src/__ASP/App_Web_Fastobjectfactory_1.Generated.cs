/*
 * Holds private static creators, each returning a new instance of one view page class typed as
 * object; the private constructor prevents instantiating the holder, and with no state the calls
 * need no order.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_y4gzuxq4 {
        
        private FastObjectFactory_app_web_y4gzuxq4() {
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_NpsAnalytics_NpsAnalyticsResults_cshtml() {
            return new ASP._Page_Areas_Survey_Views_NpsAnalytics_NpsAnalyticsResults_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_NpsAnalytics__NpsDashboard_cshtml() {
            return new ASP._Page_Areas_Survey_Views_NpsAnalytics__NpsDashboard_cshtml();
        }
        
        private static object Create_ASP__Page_Areas_Survey_Views_NpsAnalytics__NpsAnalyticsResults_cshtml() {
            return new ASP._Page_Areas_Survey_Views_NpsAnalytics__NpsAnalyticsResults_cshtml();
        }
    }
}
