/*
 * Renders the edit form for one client setting. It writes hidden inputs for Id and Key so that
 * both post back with the form. It then writes a Value drop-down built from the model's
 * AllowedValues, with Key also passed to the helper. A separate factory class creates page
 * instances through a private static method.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        #line hidden
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 24 "../../Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml"
            // HiddenFor takes the field name from the lambda, so the posted value binds back to
            // Id.
            Write(Html.HiddenFor(x => x.Id));
            
            #line default
            #line hidden
// A line break separates the inputs in the HTML.
WriteLiteral("\r\n");
            
            #line 25 "../../Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");
            
            #line 26 "../../Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml"
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_kdrkuiev {
        private FastObjectFactory_app_web_kdrkuiev() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            // Each call returns a new page instance.
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
