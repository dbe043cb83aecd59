/*
 * Renders the editing markup for one ClientSettingViewModel. Two hidden inputs carry Id and Key,
 * then a drop-down list binds Value to the model's allowed values, all in that fixed order.
 */
using System.Security.Principal;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using A4Survey;
using A4Survey.Areas.Admin.ViewModels;
using A4Survey.Dao.Domain;
using A4Survey.Helpers;

namespace ASP {
public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
{
    public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
    {
    }
    /// <summary>
    /// Casts the request's application instance to global_asax; the cast throws
    /// InvalidCastException if the running application object is of another type.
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
        
        
        #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Id and Key go into hidden inputs so they are posted back with the form even though the user
// never edits them.
Write(Html.HiddenFor(x => x.Id));

        
        #line default
        #line hidden
WriteLiteral("\r\n");

        
        #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

        
        #line default
        #line hidden
WriteLiteral("\r\n");

        
        #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model is dereferenced directly here to read AllowedValues and Key, so it must not be null when
// this line runs.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));

        
        #line default
        #line hidden
        
    }
}
}
