/*
 * Renders the Messaging area's shared main header: on execution it passes the current session from
 * the survey state context to the RenderPageHeader HTML helper, writes the result, then appends a
 * line break.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using A4Survey;
using A4Survey.Core.Security;
using A4Survey.DataAccess;
using A4Survey.Localization;
using A4Survey.Language;
using A4Survey.Language.Manager;
using A4Survey.Language.Processor;
using A4Survey.Language.Executor;
using A4Survey.StateManagement;
using System.Web.SessionState;
using System.Web.UI;
using A4Survey.Core;
using System.Web.WebPages;
using System.Security.Principal;
using A4Survey.Language.SpeedTester;
using System.Web.WebPages.Razor;
using A4Survey.SystemSettings;
using A4Survey.Core.Session;
using System.ServiceModel;
using A4Survey.DataAccess.Caching;
using A4Survey.DataAccess.Caching.Output;
using A4Survey.Core.Runtime;
using System.Web.Hosting;
using A4Survey.Messaging;
using A4Survey.DataAccess.Logging;
using Menu = A4Survey.Localization.Menu;
using System.Dynamic;
using System.Linq.Dynamic;
using A4Survey.DataAccess.Queries;
using System.Data.SqlClient;
using System.Data.OleDb;
namespace ASP {
	#line hidden
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {


            
            #line 13 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
// Write HTML-encodes its argument unless it is an IHtmlString, so the helper's return type decides
// whether its markup is emitted unchanged.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

            
            #line default
            #line hidden
// WriteLiteral writes the CRLF without encoding.
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
