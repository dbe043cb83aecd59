/*
 * Renders the editor for one ClientSettingViewModel. Two hidden inputs carry the setting's Id and
 * Key, and SectionDropDownListFor builds the input for Value from Model.AllowedValues and
 * Model.Key. A separate factory class holds a static method that constructs a new instance of this
 * page.
 */
namespace ASP {
    using A4Survey;
    using A4Survey.Areas.Admin;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Controllers;
    using A4Survey.DAL;
    using A4Survey.DAL.Repositories;
    using A4Survey.Email;
    using A4Survey.Exceptions;
    using A4Survey.Extensions;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using A4Survey.Properties;
    using OfficeOpenXml;
    using OfficeOpenXml.Style;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    /// <summary>
    /// Typing the page on ClientSettingViewModel binds Model and every lambda in Execute to that
    /// type.
    /// </summary>
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax, so the cast throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The output order is fixed: the Id hidden field, a line break, the Key hidden field, a
        /// line break, then the drop-down.
        /// </summary>
        public override void Execute() {

    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// HiddenFor names the input after the expression (for example "Id", prefixed by the template's
// field prefix), so the posted value binds back to the same property.
Write(Html.HiddenFor(x => x.Id));

    
    #line default
    #line hidden
WriteLiteral("\r\n");


    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

    
    #line default
    #line hidden
WriteLiteral("\r\n");


    
    #line 13 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model is dereferenced here, so a null model throws NullReferenceException before the helper is
// called.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

    
    #line default
    #line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Areas.Admin;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Controllers;
    using A4Survey.DAL;
    using A4Survey.DAL.Repositories;
    using A4Survey.Email;
    using A4Survey.Exceptions;
    using A4Survey.Extensions;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using A4Survey.Properties;
    using OfficeOpenXml;
    using OfficeOpenXml.Style;
    
    
    /// <summary>
    /// The private constructor blocks instances, so the class is reached only through its static
    /// member.
    /// </summary>
    internal class FastObjectFactory_app_web_sruyxkfy {
        
        private FastObjectFactory_app_web_sruyxkfy() {
        }
        
        /// <summary>
        /// Each call returns a fresh page object, and nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
