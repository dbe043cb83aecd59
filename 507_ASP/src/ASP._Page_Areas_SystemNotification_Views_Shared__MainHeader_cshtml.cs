/*
 * Renders the shared main header for the SystemNotification area: the Html helper builds the
 * header markup from the current session, the page writes it, and a line break follows. The view
 * page class does all its work in Execute, which the MVC view engine calls when rendering, and it
 * also exposes the running application object typed as global_asax. A separate internal factory
 * holds a static method that returns a new instance of the page.
 */
namespace ASP {
    using A4Survey;
    using A4Survey.StateManagement;
    using System.Activities.Expressions;
    using System.Collections.Concurrent;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.EnterpriseServices;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Http.Validation;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Filters;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Razor;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    /// <summary>
    /// The model type is dynamic, and no model members are read here.
    /// </summary>
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the application object is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
// The fully qualified A4Survey.StateManagement.Context is needed because the page has its own
// HttpContextBase Context property. Write encodes plain strings but passes IHtmlString values
// through unencoded, so whether the header markup survives depends on the helper's return type.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));
// WriteLiteral emits the text without encoding.
WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    using A4Survey;
    using A4Survey.StateManagement;
    using System.Activities.Expressions;
    using System.Collections.Concurrent;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.EnterpriseServices;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Http.Validation;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Filters;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Routing;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    internal class FastObjectFactory_app_web_zlnshg5i {
        /// <summary>
        /// The private constructor stops the factory from being instantiated, so only its static
        /// member is usable.
        /// </summary>
        private FastObjectFactory_app_web_zlnshg5i() {
        }
        /// <summary>
        /// Each call builds a fresh page, and nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
