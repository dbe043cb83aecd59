/*
 * Holds a static factory that returns a new Reporting view-start page as a plain object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Handlers;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
	internal class FastObjectFactory_app_web_gkgsuncq {
		
		/// <summary>
		/// The private constructor blocks instantiation; the only method is static.
		/// </summary>
		private FastObjectFactory_app_web_gkgsuncq() {
		}
		
		/// <summary>
		/// Each call returns a fresh instance, typed as object, so callers must cast it.
		/// </summary>
		private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
			return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
		}
	}
}
#pragma warning restore 1591
