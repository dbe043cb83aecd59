/*
 * Builds the Messaging area start page through a direct constructor call, and the private
 * constructor stops other classes from creating the factory.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Hosting;
    using System.Web.WebPages;
    
    internal class FastObjectFactory_app_web_kyy43rfh {
        
        private FastObjectFactory_app_web_kyy43rfh() {
        }
        
        private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
            return new ASP.@_Page_Areas_Messaging_Views__ViewStart_cshtml();
        }
    }
}
