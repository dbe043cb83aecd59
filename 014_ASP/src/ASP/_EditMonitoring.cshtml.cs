namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey.Areas.Settings.Models;
    using A4Survey.Areas.Project.Models;
    using Resources;
    using A4Survey.Helpers;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/_EditMonitoring.cshtml")]
    public partial class _Page_Areas_Settings_Views_MultiMode__EditMonitoring_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.ProntoModuleModel>
    {
        public _Page_Areas_Settings_Views_MultiMode__EditMonitoring_cshtml()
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
            #line 1 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
Write(Html.SectionAutoCompleteFor(x => x.ProntoName, x => x.ProntoNo, Resources.Labels.TelephonyServer, System.Web.Mvc.Html.ViewHelpers.GetHtmlAttributes(Html, "h-prontoServers-autocomplete", Model.Status == (int)(ProntoModuleModel._Status.Pending) || Model.Status == (int)(ProntoModuleModel._Status.Working), false, null)));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 3 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
Write(Html.SectionTextBoxFor(x => x.MaxAgents, Resources.Labels.MaxAgents));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 5 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
Write(Html.SectionCheckBoxFor(x => x.ProntoMonitoringModel.SecureAccess, Resources.Labels.SecureAccess, null, new { id = "SecureAccess" }));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 7 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
Write(Html.SectionTextBoxFor(x => x.ProntoMonitoringModel.ValidateCode, Resources.Labels.ValidateCode, new { id = "ValidateCode" }));
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<div");
            
            #line 9 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
WriteLiteral(" class=\"section\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n    <div");
            
            #line 10 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
WriteLiteral(" class=\"title\"");
            
            #line default
            #line hidden
            WriteLiteral(">");
            
            #line 10 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
Write(Html.LabelFor(x => x.LineAssignment, Resources.Labels.LinesAssignment + ":"));
            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n    <div");
            
            #line 11 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
WriteLiteral(" class=\"field\"");
            
            #line default
            #line hidden
            WriteLiteral(" id=\"LineGroupsEditorContainer\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n");
            
            #line 12 "..\..\Areas\Settings\Views\MultiMode\_EditMonitoring.cshtml"
         Html.RenderPartial("Controls/_LineGroupsEditor", Model); 
            
            #line default
            #line hidden
            WriteLiteral("\r\n    </div>\r\n</div>");
        }
    }
    
    
}

#pragma warning restore 1591
