/*
 * Renders the shared page header for the system-notification area. Execute writes the header
 * markup that the RenderNotificationPageHeader helper builds from the current session in
 * A4Survey's own state-management context, then writes a line break. A separate internal factory
 * class has a private static method that creates a new instance of this page, and its private
 * constructor keeps the factory itself from being instantiated.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey.Component;
    using A4Survey.Resource;
    using System.Web.Mvc.Ajax;
    using A4Survey.Common;
    using A4Survey.Concurrency;
    using System.Web.Mvc.Html;
    using A4Survey.DAL;
    using A4Survey.Helper;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using A4Survey.StateManagement;
    using A4Survey.Tracing;
    using System.Timers;
    
    
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the direct cast throws
        /// InvalidCastException if the application is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Write HTML-encodes its argument unless it is an IHtmlString, so the helper's markup
            // reaches the response unescaped only in that case.
            Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

// WriteLiteral emits the CRLF as is, without encoding.
WriteLiteral("\r\n");

        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using A4Survey.Component;
    using A4Survey.Resource;
    using System.Web.Mvc.Ajax;
    using A4Survey.Common;
    using A4Survey.Concurrency;
    using System.Web.Mvc.Html;
    using A4Survey.DAL;
    using A4Survey.Helper;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using A4Survey.StateManagement;
    using A4Survey.Tracing;
    using System.Timers;

    
    /// <summary>
    ///FastObjectFactory_app_web_5bypntw1
    ///</summary>
    internal class FastObjectFactory_app_web_5bypntw1
    {
        private FastObjectFactory_app_web_5bypntw1() {
        }

        /// <summary>
        ///Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml
        ///</summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            // Each call returns a fresh page, so pages made here share no instance state.
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
