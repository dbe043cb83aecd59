namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    using A4Survey.Areas.Admin;
    
    #line 2 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    using A4Survey.Areas.Admin.Web;
    
    #line 3 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.Web.CalendarController.ViewModels;
    
    #line default
    #line hidden
    using A4Survey.Areas.Admin.Web.Security;
    
    #line 4 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.Web.ShareCalendarController.ViewModels;
    
    #line default
    #line hidden
    using A4Survey.Areas.Admin.Web.SimulationController.ViewModels;
    
    #line 5 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.Web.UIExtensions;
    
    #line default
    #line hidden
    using A4Survey.Areas.Admin.Web.Utils;
    
    #line 6 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Core;
    
    #line default
    #line hidden
    using A4Survey.Helpers;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<ClientSettingViewModel>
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
            
            #line 20 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 21 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 22 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key, null, null));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Routing;

    internal class FastObjectFactory_app_web_hcyljdov
    {
        private FastObjectFactory_app_web_hcyljdov() { }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }

    }
}
