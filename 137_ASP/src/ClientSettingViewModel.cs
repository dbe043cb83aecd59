/*
 * Renders the edit form fields for one client setting. The setting's Id and Key are written as
 * hidden inputs so they go back with the form unchanged. Its Value is then offered as a section
 * drop-down built from the model's allowed values. A separate factory class hands out new
 * instances of this page through a static method.
 */
namespace ASP {
    using A4Survey.Helpers;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    #line default
    #line hidden
    
    
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : global::System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {


/*Default Constructor*/
public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
}

/// <summary>
/// The cast to global_asax throws InvalidCastException if the running application object is of any
/// other type.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}

public override void Execute() {


            
            #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
       // Keeping Id in the form lets model binding on post identify which setting was edited.
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
       // Reads Model.AllowedValues directly, so a null model throws here rather than rendering an
       // empty list.
       Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, selected: Model.Key));

            
            #line default
            #line hidden

        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_z3d522em {
        
        /// <summary>
        /// The private constructor leaves the static Create method as the class's only entry point.
        /// </summary>
        private FastObjectFactory_app_web_z3d522em() {
        }
        
        /// <summary>
        /// Returns a fresh page object on every call.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
