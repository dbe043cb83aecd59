/*
 * Creates the Admin view start page from a private static method, and the private constructor
 * prevents instances of this class.
 */
namespace __ASP {
    using System.Data.Linq;
    using System.Linq.Expressions;
    using System.Dynamic;
    
    
    
    
    internal class FastObjectFactory_app_web_khykai3r {
        private FastObjectFactory_app_web_khykai3r() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }
    }
}
