/*
 * Renders the editor form for one client setting: hidden inputs for Id and Key, then a dropdown
 * bound to Value whose choices come from the model's AllowedValues, with Key also passed to the
 * dropdown helper. Execute writes these three pieces in a fixed order, separated by line breaks. A
 * small factory class in a second namespace builds instances of the page as plain objects.
 */
namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Helpers;
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Translations;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using ASP;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Templating;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typing the page to ClientSettingViewModel lets the lambdas in Execute bind to its Id, Key,
    /// Value and AllowedValues members.
    /// </summary>
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {




#line hidden

/// <summary>
/// The cast throws InvalidCastException if the running application object is not a global_asax.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}

public override void Execute() {
// Hidden inputs carry Id and Key through a form post, since the user cannot edit them but they
// identify the setting being changed.
Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Key));

WriteLiteral("\r\n");


            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Model must be non-null here, because AllowedValues and Key are read from it directly rather than
// through an expression.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
                                                                              

}
}
}

namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Resources;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    
    /// <summary>
    /// The private constructor means no instance can be made, so the class only serves its static
    /// creation method.
    /// </summary>
    internal class FastObjectFactory_app_web_sdy14mn3 {
        private FastObjectFactory_app_web_sdy14mn3() {
        }
        
        /// <summary>
        /// Each call returns a new page instance, typed as object.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
