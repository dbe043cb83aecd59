/*
 * A private factory method returns a new Portal view-start page, and the private constructor
 * blocks outside instances of the holder.
 */
namespace __ASP {
    using System.Security.Permissions; 
    internal class FastObjectFactory_app_web_fx5e4deu {
        private FastObjectFactory_app_web_fx5e4deu() {
        }
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
