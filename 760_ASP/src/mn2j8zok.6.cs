/*
 * Renders the editor for one client setting: the Id and Key go out as hidden inputs, followed by a
 * section drop-down bound to Value. The drop-down's options come from the model's AllowedValues,
 * and its Key is passed in as well. The second namespace holds a factory whose static method
 * builds a new page instance on each call.
 */
namespace ASP {
    using A4Survey;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using WebGrease.Css.Extensions;
    
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : WebViewPage<ClientSettingViewModel> {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax, so this throws
        /// InvalidCastException if the running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

            
            #nullable restore
#line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Id and Key are written as hidden inputs, so they travel with the posted form while the user
// edits only Value.
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
            
            #nullable disable

// A line break separates each emitted field in the markup.
WriteLiteral("\r\n");


            
            #nullable restore
#line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
            
            #nullable disable

WriteLiteral("\r\n");


            
            #nullable restore
#line 8 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// The options list and Key are read straight off Model, while the selected value is bound through
// the Value expression, so its posted name matches the Value property.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
            
            #nullable disable
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory application class.
    ///</summary>
    internal class FastObjectFactory_app_web_lm5zsjbw {
        
        /// <summary>
        /// The private constructor stops instances of the factory; only its static create method is
        /// meant to be used.
        /// </summary>
        private FastObjectFactory_app_web_lm5zsjbw() {
        }
        
        /// <summary>
        ///Create method for the <see cref ="ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml"/> class.
        ///</summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            // Each call returns a fresh page, so no rendering state is shared between requests.
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
