/*
 * Builds a new view start page instance through a private static method; the private constructor
 * means the holder class is never instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.Instrumentation;
    
    
    internal class FastObjectFactory_app_web_5dt0rw1b {
        
        private FastObjectFactory_app_web_5dt0rw1b() {
        }
        
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
