/*
 * Holds a static method that builds the main header view page with a direct constructor call. The
 * private constructor keeps this holder class from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    internal class FastObjectFactory_app_web_lqcibplu {
        
        private FastObjectFactory_app_web_lqcibplu() {
        }
        
        /// <summary>
        /// Each call returns a new page object, so callers never share page state.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
