/*
 * Renders a shared page header for the system notification area. Execute passes the current
 * session to Html.RenderNotificationPageHeader and writes the result, followed by a line break. A
 * separate factory class exposes a static method that builds a new instance of this view.
 */
using Microsoft.CSharp;
using System.Security.Permissions;
using System.Web;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;
using System.Web.WebPages.Instrumentation;

namespace ASP {
	public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {


		protected global_asax ApplicationInstance {
			get {
				// The cast throws InvalidCastException if the running application object is not a
				// global_asax.
				return (global_asax)(Context.ApplicationInstance);
			}
		}
		public override void Execute() {
// Unlike WriteLiteral, Write HTML-encodes its value unless it is already an IHtmlString.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");


		}
	}
}

namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_2o2300jq {
        
        /// <summary>
        /// The private constructor prevents instances of the class, so only its static method is
        /// used.
        /// </summary>
        private FastObjectFactory_app_web_2o2300jq() {
        }
        
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
