/*
 * Renders an editor for one client setting. Execute writes the setting's Id and Key as hidden
 * inputs, so their values post back with the form without being editable on screen. It then writes
 * a dropdown bound to Value whose choices come from the model's AllowedValues. The three controls
 * are written in that order, with CRLF literals between them, and every expression reads from the
 * same Model.
 */
namespace ASP {
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
    using System.Data.SqlTypes;
    
    #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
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
    
    #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Extensions;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Models.Notification;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Resources;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    using EmitMapper;
    using EmitMapper.MappingConfiguration;
    using EmitMapper.MappingConfiguration.MappingOperations;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin;
    using System.Security.Claims;
    using Microsoft.Owin.Security;
    using A4Survey.Authentication;
    using A4Survey.Managers;
    using A4Survey.Models.User;
    using System.Dynamic;
    using System.Web.Configuration;
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax. If that object is of any other
        /// type, the cast throws InvalidCastException when this property is read.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// The lambda bound to Id lets the helper derive the input's name from the expression, so model
// binding on post can map the value back to Id.
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
// The line break only separates the inputs in the emitted markup. It plays no part in binding.
WriteLiteral("\r\n");

            
            #line 8 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 9 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Unlike the lambda, Model.AllowedValues and Model.Key are read eagerly from Model, so a null
// model throws a NullReferenceException here.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
