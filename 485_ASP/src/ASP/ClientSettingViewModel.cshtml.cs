/*
 * Renders the editor for one ClientSettingViewModel. Two hidden inputs hold the setting's Id and
 * Key so they come back with the posted form. A drop-down bound to Value then offers only the
 * model's AllowedValues. Execute writes these three pieces in order, with a line break after each
 * hidden input, so the output follows the view's markup.
 */
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using A4Survey.Models;
using A4Survey.Areas.Admin.ViewModels;
using A4Survey.Authorization;
using A4Survey.Areas.Admin.Models;
using A4Survey.Controllers;
using A4Survey.Helpers;
using A4Survey.Infrastructure;
using A4Survey.RazorGenerator;
using A4Survey.Localization;
using A4Survey.Essentials;
using A4Survey;
using A4Survey.Areas.Admin.Support;
#nullable disable
namespace ASP
{
    #line hidden
    /// <summary>
    /// The PageVirtualPath attribute ties this class to the view path. The generic base class types
    /// Model and the Html helpers as ClientSettingViewModel.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.10.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax. The cast throws InvalidCastException
        /// if the application instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
 // Key is passed as a further argument along with two nulls, and their effect depends on that
 // helper. Model is dereferenced here, so a null model throws at this line rather than at the
 // hidden fields.
 Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
