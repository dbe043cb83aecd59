namespace ASP {
    using A4Survey.Areas.Project.Models;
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
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Settings\Views\MultiMode\_EditBlend.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using Resources;
    
    #line 2 "..\..\Areas\Settings\Views\MultiMode\_EditBlend.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Settings/Views/MultiMode/_EditBlend.cshtml")]
    public class _Page_Areas_Settings_Views_MultiMode__EditBlend_cshtml : System.Web.Mvc.WebViewPage<ProntoModuleModel>
    {
        public _Page_Areas_Settings_Views_MultiMode__EditBlend_cshtml()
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
Write(Html.SectionAutoCompleteFor<ProntoModuleModel, string, int?>(x => x.ProntoName, x => x.ProntoNo, Resources.Labels.TelephonyServer, Html.GetHtmlAttributes("h-prontoServers-autocomplete", Model.Status == 3 || Model.Status == 2)));

WriteLiteral("\r\n\r\n");

Write(Html.SectionCheckBoxFor<ProntoModuleModel>(x => x.ProntoBlendModel.AutomaticCallBlending, Resources.Labels.AutomaticCallBlending));

WriteLiteral("\r\n\r\n");

Write(Html.SectionAutoCompleteFor<ProntoModuleModel, string, int?>(x => x.ProntoBlendModel.AssociatedProjectName, x => x.ProntoBlendModel.AssociatedProjectId, Resources.Labels.AssociatedProject, Html.GetHtmlAttributes("h-associatedProjects-autocomplete")));

WriteLiteral("\r\n\r\n");

Write(Html.SectionTextBoxFor<ProntoModuleModel, int>(x => x.MaxAgents, Resources.Labels.MaxAgents));

WriteLiteral("\r\n\r\n");

Write(Html.SectionTextBoxFor<ProntoModuleModel, int>(x => x.MaxLines, Resources.Labels.MaxLines));

WriteLiteral("\r\n\r\n");

Write(Html.SectionAutoCompleteFor<ProntoModuleModel, string, int>(x => x.PhoneTemplate, x => x.PhoneTemplateId, Resources.Labels.PhoneTemplate, Html.GetHtmlAttributes("h-phoneTemplate-autocomplete")));

WriteLiteral("\r\n\r\n");

Write(Html.SectionTextBoxFor<ProntoModuleModel, string>(x => x.OriginatingPhoneNumber, Resources.Labels.OriginatingPhoneNumber, Html.GetHtmlAttributes("input-phone")));

WriteLiteral("\r\n\r\n<div class=\"section\">\r\n    <div class=\"title\">");

#line 30 "..\..\Areas\Settings\Views\MultiMode\_EditBlend.cshtml"
                  Write(Html.LabelFor(x => x.LineAssignment, Resources.Labels.LinesAssignment + ":"));

#line default
#line hidden
WriteLiteral("</div>\r\n    <div class=\"field\" id=\"LineGroupsEditorContainer\">\r\n");

#line 32 "..\..\Areas\Settings\Views\MultiMode\_EditBlend.cshtml"
          Html.RenderPartial("Controls/_LineGroupsEditor", Model);

#line default
#line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n<div class=\"section\">\r\n    <div class=\"title\">");

#line 36 "..\..\Areas\Settings\Views\MultiMode\_EditBlend.cshtml"
                  Write(Html.LabelFor(x => x.ProjectsToMonitor, Labels.Monitoring + ":"));

#line default
#line hidden
WriteLiteral("</div>\r\n    <div class=\"field\">\r\n        <input class=\"h-MonitoringModules-autoc" +
"omplete\" type=\"text\" value=\"\" />\r\n        ");

#line 38 "..\..\Areas\Settings\Views\MultiMode\_EditBlend.cshtml"
   Write(Html.HiddenFor(x => x.ProjectsToMonitorJson));

#line default
#line hidden
WriteLiteral("\r\n    </div>\r\n</div>");
        }
    }
}
