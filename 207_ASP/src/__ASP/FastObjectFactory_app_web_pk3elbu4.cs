/*
 * Builds a Survey view-start page through a private static method; the private constructor blocks
 * outside instantiation.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_pk3elbu4 {
        private FastObjectFactory_app_web_pk3elbu4() {
        }
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
