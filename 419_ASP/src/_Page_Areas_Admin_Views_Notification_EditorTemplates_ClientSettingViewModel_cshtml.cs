/*
 * Renders the editor form for one client setting: Id and Key are written as hidden fields so they
 * post back unchanged, and only Value can be edited.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Helpers;
using A4Survey.Areas.Admin.ViewModels;

namespace ASP
{
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        protected global_asax ApplicationInstance
        {
            get
            {
            return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        
        public override void Execute()
        {
Write(Html.HiddenFor(x => x.Id));
WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Key));
WriteLiteral("\r\n");

// Value is edited through a drop-down whose choices come from AllowedValues; Key is also passed to
// the helper.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

        }
    }
}
