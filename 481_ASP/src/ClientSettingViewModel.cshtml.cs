#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Areas.Admin.ViewModels;
    using DataTables;
    using MvcMenu;
    
    #line 1 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Areas.Admin.ViewModels;
    
    #line default
    #line hidden
    using A4Survey.IO;
    using A4Survey.Resources;
    
    #line 2 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using A4Survey.Utils;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using DataModels;
    
    #line default
    #line hidden
    using OfficeOpenXml;
    using Exceptions;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    
    #line 4 "..\..\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    using Report;
    
    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc.Razor", "5.2.3.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Admin/Views/Notification/EditorTemplates/ClientSettingViewModel" +
        ".cshtml")]
    public class _Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.ViewModels.ClientSettingViewModel>
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
Write(Html.HiddenFor(x => x.Id));

WriteLiteral("\r\n");

Write(Html.HiddenFor(x => x.Key));

WriteLiteral("\r\n");

Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

        }
    }
}
namespace __ASP
{
    /// <exclude />
    internal class FastObjectFactory_app_web_oqyunhtc
    {
        private FastObjectFactory_app_web_oqyunhtc()
        {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
#pragma warning restore 1591
