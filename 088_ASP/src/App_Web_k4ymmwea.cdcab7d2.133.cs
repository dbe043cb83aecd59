/*
 * Renders an editing fragment for one ClientSettingViewModel: two hidden inputs carry Id and Key,
 * then a dropdown for Value is built from the model's AllowedValues. The page class inherits the
 * view plumbing from WebViewPage and only overrides Execute, which writes its output in a fixed
 * order. A small factory class in a second namespace creates new instances of the page.
 */
namespace ASP {
    #line 1 "c:\MyProjects\A4Survey\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
    using A4Survey;
    
    #line 2 "c:\MyProjects\A4Survey\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Data.Entity;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using A4Survey.Areas.Admin.ViewModels;
    
    /// <summary>
    ///Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml
    ///</summary>
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Id and Key go out as hidden inputs so they are posted back with the form alongside the
        /// chosen Value.
        /// </summary>
        public override void Execute() {
            
            #line 15 "c:\MyProjects\A4Survey\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
// Puts a line break between the rendered inputs in the markup.
WriteLiteral("\r\n");

            
            #line 16 "c:\MyProjects\A4Survey\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 17 "c:\MyProjects\A4Survey\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model is dereferenced for AllowedValues and Key, so a null model throws NullReferenceException
// here; the two trailing arguments are passed as null.
Write(SectionHelpers.SectionDropDownListFor(Html, x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.WebPages;
    
    /// <summary>
    /// The private constructor blocks instances; each call to the static method returns a new page
    /// object.
    /// </summary>
    internal class FastObjectFactory_app_web_k4ymmwea {
        private FastObjectFactory_app_web_k4ymmwea() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
