namespace ASP {
    using A4Survey;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    
    
    #line 1 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {
        public _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
            Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 7 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 17 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.SectionDropDownListFor(x=>x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Web.WebPages;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.FastObjectFactory", "1.0.0.0"), System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_x2uxzfvs {
        private FastObjectFactory_app_web_x2uxzfvs() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
