namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Admin.ViewModels;
    using A4Survey.Controllers;
    using A4Survey.Csla4;
    using A4Survey.DataServices;
    using A4Survey.Filters;
    using A4Survey.Helpers;
    using A4Survey.Resources;
    using Anotar.NLog;
    using Antlr;
    using DotNetOpenAuth.AspNet;
    using DotNetOpenAuth.Messaging;
    using DotNetOpenAuth.OAuth2;
    using Microsoft.Web.UI.WebControls;
    using Microsoft.Web.WebPages.OAuth;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using NLog;
    using NLog.Common;
    using NLog.Fluent;
    using NLog.Internal;
    using System.Collections.Concurrent;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Mime;
    using System.Runtime.Caching;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Timers;
    using System.Transactions;
    using System.Web;
    using System.Web.Http;
    using System.Web.Http.Cors;
    using System.Web.Hosting;
    using System.Web.Http.Description;
    using System.Web.Http.Results;
    using System.Web.Management;
    using System.Web.Mvc;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using Telerik.Reporting.Interfaces;
    using Telerik.Reporting.Processing;
    using Telerik.Web.Mvc;
    using Telerik.Web.Mvc.UI;
    using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
    
    
    #line 2 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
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
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 4 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.HiddenFor(x => x.Key));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 5 "..\..\Areas\Admin\Views\Notification\EditorTemplates\ClientSettingViewModel.cshtml"
Write(Html.SectionDropDownListFor(x => x.Value, Model.AllowedValues, Model.Key));

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FastObjectFactory_app_web_fzh5figt
    {
        private FastObjectFactory_app_web_fzh5figt()
        {
        }
        private static object Create_ASP__Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml()
        {
            return new ASP._Page_Areas_Admin_Views_Notification_EditorTemplates_ClientSettingViewModel_cshtml();
        }
    }
}
