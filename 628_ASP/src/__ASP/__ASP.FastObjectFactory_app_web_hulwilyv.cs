/*
 * Holds a static method that creates a new page object for the Respondent Quit view. The private
 * constructor keeps the holder class itself from being instantiated.
 */
namespace __ASP {
	using System.Runtime.CompilerServices;
	using System.Security.Principal;
	using System.Web;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Profile;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.WebPages;
    
    internal class FastObjectFactory_app_web_hulwilyv {
        private FastObjectFactory_app_web_hulwilyv() {
        }

        /// <summary>
        /// Each call returns a fresh page instance typed as object, so callers must cast it back to
        /// use it.
        /// </summary>
        private static object Create_ASP__Page_Views_Respondent_Quit_cshtml() {
            return new ASP._Page_Views_Respondent_Quit_cshtml();
        }
    }
}
