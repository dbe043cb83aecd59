/*
 * Holds a factory method that returns a new instance of the notification header page, and a
 * private constructor that keeps the holder class itself from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    internal class FastObjectFactory_app_web_do1ffqvx {
        private FastObjectFactory_app_web_do1ffqvx() {
        }
        /// <summary>
        /// Each call makes a fresh page object; nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
