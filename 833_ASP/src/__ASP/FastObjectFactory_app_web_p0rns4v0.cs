/*
 * Holds a static factory method that returns a new Admin view-start page. The private constructor
 * keeps outside code from instantiating the factory class itself.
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
    using System.Data.SqlClient;
    
    
    internal class FastObjectFactory_app_web_p0rns4v0 {
        
        private FastObjectFactory_app_web_p0rns4v0() {
        }
            
        /// <summary>
        /// Each call builds a fresh page and returns it typed as object, so callers must cast it to
        /// use its members.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Admin_Views__ViewStart_cshtml();
        }

    }
}
