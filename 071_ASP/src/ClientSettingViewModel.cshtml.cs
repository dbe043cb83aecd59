/*
 * Renders an editor form for one client setting: two hidden inputs keep the setting's Id and Key
 * in the posted form, and a section drop-down bound to Value offers the model's AllowedValues as
 * choices. A separate factory class creates instances of the page through a static method.
 */
namespace ASP {
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Casts the request's application object to global_asax; the cast throws if the
                // running application is of another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

            
            #line 3 "..\..\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
 

            
            #line default
            #line hidden
// Emits a hidden input so Id is posted back with the form without being editable.
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
// Writes a line break between the hidden inputs in the rendered markup.
WriteLiteral("\r\n");

            
            #line 6 "..\..\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 9 "..\..\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Binds Value, takes the choices from Model.AllowedValues and passes Key as a third argument to
// the helper.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_tqvg3czp {
        
        /// <summary>
        /// The private constructor stops instances of the factory itself, so only its static method
        /// is used.
        /// </summary>
        private FastObjectFactory_app_web_tqvg3czp() {
        }

        /// <summary>
        /// Returns a new page instance typed as object, so a caller can create the view without
        /// naming its class.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }

    }
}
