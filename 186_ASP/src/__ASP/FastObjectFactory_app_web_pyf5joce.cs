/*
 * Offers a private static factory that returns a new Survey view start page; the private
 * constructor blocks instances.
 */
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_pyf5joce {
        private FastObjectFactory_app_web_pyf5joce() {
        }
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
