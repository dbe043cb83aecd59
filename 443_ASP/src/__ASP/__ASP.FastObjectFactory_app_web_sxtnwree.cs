/*
 * Supplies a parameterless factory for the Home area's view-start page, while the private
 * constructor keeps the class itself from being instantiated.
 */
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_sxtnwree 的摘要说明
    ///</summary>
    internal class FastObjectFactory_app_web_sxtnwree {
        
        private FastObjectFactory_app_web_sxtnwree() {
        }
        
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
