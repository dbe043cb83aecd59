/*
 * Renders an editor for a client setting: the setting's Id and Key go into hidden inputs, and its
 * Value is edited through a section dropdown limited to the model's allowed values. A private
 * static factory method elsewhere in this file creates page instances by calling the constructor
 * directly.
 */
namespace ASP
{
    using System.Web.Mvc.Html;

    #pragma warning disable 1591

    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application instance to global_asax; an explicit cast like
        /// this throws if the running application is of another type.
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
            
            #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
   // Id and Key are posted back only as hidden fields, so Value is the sole visible editable
   // control.
   Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model is dereferenced directly for AllowedValues and Key, so a null model throws here; the last
// two arguments are passed as null.
Write(A4Survey.Helpers.SectionHelpers.SectionDropDownListFor(Html, x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_dkaegnfx
    {
        private FastObjectFactory_app_web_dkaegnfx()
        {
        }
        /// <summary>
        /// Each call builds a new page object; nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
