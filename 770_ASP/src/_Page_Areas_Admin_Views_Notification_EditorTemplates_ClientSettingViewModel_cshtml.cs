/*
 * Renders an editor for one client setting: Id and Key are written as hidden fields, and only
 * Value is shown for editing, as a dropdown built from the model's AllowedValues and its Key.
 */
namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using A4Survey.Helpers;

public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
{
    public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
    {
    }
    /// <summary>
    /// Casts the current request's application object to the site's global_asax type.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(Context.ApplicationInstance));
        }
    }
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
