/*
 * Renders the editor for one client setting. It writes the setting's Id and Key as hidden fields,
 * then a drop-down list for its Value built from the model's AllowedValues. A separate factory
 * class returns a new instance of this page on each call.
 */
namespace ASP {
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    
    #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    
    #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Models.DBModels;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Models.Enums;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed to ClientSettingViewModel, so both Model and the lambdas passed to the Html helpers
    /// refer to that view model.
    /// </summary>
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if the application object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 8 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Id and Key travel back only as hidden inputs, so a posted form can tie the chosen Value to its
// setting.
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
// Line breaks between the fields only separate the markup and do not change the form.
WriteLiteral("\r\n");

            
            #line 9 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model is dereferenced directly here, so a null model throws NullReferenceException at this
// point, after the hidden fields have been written.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_e0mqi2et {
        
        /// <summary>
        /// The private constructor means this class is never instantiated and is used only through
        /// its static method.
        /// </summary>
        private FastObjectFactory_app_web_e0mqi2et() {
        }
        
        /// <summary>
        /// Each call builds a fresh page object; no instance is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
