using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace __ASP {
    using System.Web;
    using System.Web.SessionState;

    ///<summary>
    ///A class that contains methods to quickly create instances of classes in this application.
    ///</summary>
    internal class FastObjectFactory_app_web_irtzxqmg {
		
		/// <summary>
		/// The private constructor means no instance is ever made; only the static creation method
		/// is used.
		/// </summary>
		private FastObjectFactory_app_web_irtzxqmg() {}

        /// <summary>
        /// It builds the view-start page with a direct constructor call and returns it as a plain
        /// object for the host to cast.
        /// </summary>
        static private object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
