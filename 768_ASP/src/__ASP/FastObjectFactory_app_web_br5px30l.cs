/*
 * Builds the Project area's view start page through a private static method, and its private
 * constructor keeps the class from being instantiated.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_br5px30l {
        private FastObjectFactory_app_web_br5px30l() {
        }
        
        private static object Create_ASP__Page_Areas_Project_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Project_Views__ViewStart_cshtml();
        }
    }
}
