namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;

    using A4Survey.Areas.Admin.ViewModels;

    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel.cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel> {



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

	
	
	   Write(Html.HiddenFor(x => x.Id));

	
	
	   WriteLiteral("\r\n");

	
	
	   Write(Html.HiddenFor(x => x.Key));

	
	
	   WriteLiteral("\r\n");

	
	
	   Write(A4Survey.Helpers.SectionHelpers.SectionDropDownListFor(Html, x => x.Value, Model.AllowedValues, Model.Key, null, null));

	
	
	   WriteLiteral("\r\n");

}
    }
}
namespace __ASP {
    
    using System.Web.WebPages;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_bni1p0pp {
        private FastObjectFactory_app_web_bni1p0pp() {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml() {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
