#pragma warning disable 1591

namespace ASP
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey.Helpers;
    
    #line 4 "..\..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

            
            #line 11 "..\..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 12 "..\..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 13 "..\..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.SectionDropDownListFor(x => x.Value, (IEnumerable<SelectListItem>)Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_elfts4xl
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    internal class FastObjectFactory_app_web_elfts4xl {
        
        private FastObjectFactory_app_web_elfts4xl() {
        }
        
        /// <summary>
        ///Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        ///</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
