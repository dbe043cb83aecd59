/*
 * Provides a static factory method that builds the main-header view page. The private constructor
 * keeps outside code from creating the helper itself, so it is used through its static method.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_jbyghm5a 的 Helper 类
    ///</summary>
    internal class FastObjectFactory_app_web_jbyghm5a {
        
        private FastObjectFactory_app_web_jbyghm5a() {
        }
        
        /// <summary>
        /// Returns a new page object on each call; nothing is cached or shared.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
