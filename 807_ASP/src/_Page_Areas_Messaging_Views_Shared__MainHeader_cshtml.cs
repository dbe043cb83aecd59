/*
 * Renders the messaging area's shared main header: it writes header markup built from the current
 * session, then a line break.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey.StateManagement;
    
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application to global_asax, so an application of any other
                // type throws InvalidCastException here.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
// Header content comes from the session held by A4Survey.StateManagement.Context.Current, which
// must be available when this view executes.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

// WriteLiteral outputs the line break as-is, without HTML encoding.
WriteLiteral("\r\n");
        }
    }
}
