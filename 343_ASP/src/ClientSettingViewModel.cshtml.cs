/*
 * Renders an edit form fragment for one client setting: hidden fields carry the setting's Id and
 * Key, and a dropdown lets the user pick its Value from the model's allowed values. A static
 * factory in the second namespace builds a new page instance.
 */
namespace ASP {
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using WebGrease.Css.Extensions;
    
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Casts the request's application instance to global_asax; this throws
                // InvalidCastException if the application object is another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            Write(Html.HiddenFor(x => x.Id));
            WriteLiteral("\r\n");
            // Id and Key are posted back as hidden inputs next to the chosen Value.
            Write(Html.HiddenFor(x => x.Key));
            WriteLiteral("\r\n");
            // Model.AllowedValues and Model.Key are read directly rather than through a lambda, so
            // this line needs a non-null Model.
            Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));
        }
    }
}

namespace __ASP {
        internal class FastObjectFactory_app_web_ja04ionm {
            
            private FastObjectFactory_app_web_ja04ionm() {
            }
            
            /// <summary>
            /// Returns a new page instance on every call.
            /// </summary>
            private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
                return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
            }
        }
}
