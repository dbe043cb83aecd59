/*
 * Holds a private static method that returns a new Diagnostics view-start page; the private
 * constructor keeps the class from being instantiated.
 */
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal sealed class FastObjectFactory_app_web_5ialr3z1 {
        
        private FastObjectFactory_app_web_5ialr3z1() {
        }
        
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
