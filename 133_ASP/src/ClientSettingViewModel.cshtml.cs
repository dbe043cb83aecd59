/*
 * Renders an editor form fragment for one client setting. Two hidden inputs carry the setting's Id
 * and Key through a post, and a drop-down from SectionDropDownListFor offers Model.AllowedValues
 * for Value, with Key also passed to it. A static factory method builds the page through its
 * parameterless constructor. Warning 1591, missing XML comments on public members, is off until
 * the closing restore.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Data.Common;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.SessionState;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Surveys;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Reports.ViewModels.Charts;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Reports.ViewModels.SubReports;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #nullable disable
    /// <summary>
    /// Typed to ClientSettingViewModel, so Model and every x lambda in the Html helpers refer to
    /// that view model.
    /// </summary>
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the running application object is
        /// not global_asax.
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
            
            #line 6 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Posting Id and Key back lets the model binder rebuild which setting was edited; only Value comes
// from a visible control.
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
// WriteLiteral emits the line break unencoded, keeping each input on its own line.
WriteLiteral("\r\n");

            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 8 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
// Unlike the hidden fields, this line reads Model directly, so a null model throws
// NullReferenceException here.
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_wzwg0axg {
        
        private FastObjectFactory_app_web_wzwg0axg() {
        }
        
        /// <summary>
        /// Each call returns a new page instance typed as object, so callers must cast it back.
        /// </summary>
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
