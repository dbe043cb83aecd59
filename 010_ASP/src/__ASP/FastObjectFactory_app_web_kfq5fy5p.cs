/*
 * Holds one static creator per page class, and each creator returns a new instance typed as object
 * on every call. Nothing in this class calls the creators.
 */
namespace __ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    internal class FastObjectFactory_app_web_kfq5fy5p
    {
        
        /// <summary>
        /// Private and empty, so this holder is never instantiated and only its static members are
        /// used.
        /// </summary>
        private FastObjectFactory_app_web_kfq5fy5p()
        {
        }
        
        private static object Create_ASP_mainlayout_aspx()
        {
            return new ASP.mainlayout_aspx();
        }

        private static object Create_ASP_framelayout_aspx()
        {
            return new ASP.framelayout_aspx();
        }

        private static object Create_ASP_toplogo_aspx()
        {
            return new ASP.toplogo_aspx();
        }

        private static object Create_ASP_login_aspx()
        {
            return new ASP.login_aspx();
        }

        private static object Create_ASP_getworkstation_aspx()
        {
            return new ASP.getworkstation_aspx();
        }
    }
}
