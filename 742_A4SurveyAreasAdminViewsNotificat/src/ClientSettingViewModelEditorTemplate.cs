/*
 * Renders an editor for a client setting: Id and Key are written as hidden inputs so they post
 * back with the form, while Value is picked from a drop-down built from AllowedValues.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using A4Survey.Areas.Admin.ViewModels;
using A4Survey.Helpers;

namespace A4Survey.Areas.Admin.Views.Notification.EditorTemplates
{
    public class ClientSettingViewModelEditorTemplate : WebViewPage<ClientSettingViewModel>
    {
        public override void Execute()
        {
            Write(Html.HiddenFor(x => x.Id));
            WriteLiteral("\r\n");
            Write(Html.HiddenFor(x => x.Key));
            WriteLiteral("\r\n");
            Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));
        }
    }
}
