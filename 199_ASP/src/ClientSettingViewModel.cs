/*
 * Renders an edit form fragment for a client setting model: two hidden inputs carry the setting's
 * Id and Key, and a section drop-down lets the user pick its Value from the model's allowed
 * values. A separate factory class builds a new instance of this page through a private static
 * method.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Security;
    using A4Survey;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    using A4Survey.HtmlHelpers;
    using A4Survey.WebHelpers;
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so this throws InvalidCastException if the running application
                // object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Id and Key are written as hidden inputs, so they post back with the form unchanged
            // beside the chosen Value.
            Write(Html.HiddenFor(x => x.Id));
            WriteLiteral("\r\n");
            Write(Html.HiddenFor(x => x.Key));
            WriteLiteral("\r\n");
            // Model.AllowedValues supplies the choices, and the last two arguments are passed as
            // null.
            Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_5sibrpz4 {
        private FastObjectFactory_app_web_5sibrpz4() {
        }
        /// <summary>
        /// Each call returns a fresh page instance; nothing is cached.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
