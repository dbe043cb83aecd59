/*
 * Holds a factory that builds the Quit page object through a static method that takes no
 * arguments.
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
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_bpdisqz1 class.
    ///</summary>
    internal class FastObjectFactory_app_web_bpdisqz1 {
        
        /// <summary>
        /// Private so the class cannot be instantiated; its only other member is static.
        /// </summary>
        private FastObjectFactory_app_web_bpdisqz1() {
        }
        
        /// <summary>
        ///Create_ASP__Page_Views_Respondent_Quit_cshtml method.
        ///</summary>
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            // Each call returns a new page instance, typed as object.
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
