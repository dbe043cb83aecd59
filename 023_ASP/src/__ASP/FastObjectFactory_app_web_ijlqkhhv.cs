/*
 * Creates the Portal area view start page through a direct constructor call, wrapped in a private
 * static method that returns it typed as object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    
    internal class FastObjectFactory_app_web_ijlqkhhv {
        
        /// <summary>
        /// Private, so no code outside the class can construct it; the factory method is static and
        /// needs no instance.
        /// </summary>
        private FastObjectFactory_app_web_ijlqkhhv() {
        }
        
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
