/*
 * Renders a shared header for the Messaging area. Execute hands the session from the current
 * A4Survey state-management context to the Html.RenderPageHeader helper, writes the result and
 * then a CRLF. A separate factory class has one private static method that builds the view with
 * its parameterless constructor.
 */
namespace ASP {
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Security.Principal;
    using WebMatrix.Data;
    
    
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
            // Write HTML-encodes the helper's result unless it is an IHtmlString.
            this.Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));
            this.WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_ne43drzi {
        private FastObjectFactory_app_web_ne43drzi() {
        }
        /// <summary>
        /// Being private, this method can only be reached from inside the class or through
        /// reflection.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return (new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml());
        }
    }
}
