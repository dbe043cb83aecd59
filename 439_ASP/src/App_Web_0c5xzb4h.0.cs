/*
 * Renders an admin editor form for a client setting model, with Id and Key as hidden fields and
 * Value as a section drop-down, plus a factory that constructs the page.
 */
namespace ASP {
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
// Hidden Id and Key are posted back with the form alongside the chosen Value.
Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Key));

WriteLiteral("\r\n");

// Model must be non-null here, since AllowedValues and Key are read directly.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_0c5xzb4h {
        
        private FastObjectFactory_app_web_0c5xzb4h() {
        }
        
        /// <summary>
        /// Each call returns a new page instance typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
