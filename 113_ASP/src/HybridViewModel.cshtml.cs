#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Linq;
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
    
    #line 1 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    using Evsano.API.MultiMode;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    using Evsano.API.Projects;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Modules/HybridViewModel.cshtml")]
    public class _Page_Areas_Project_Views_Modules_HybridViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.HybridViewModel>
    {
        public _Page_Areas_Project_Views_Modules_HybridViewModel_cshtml()
        {
        }
        #line hidden

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
    var activeTab = ViewBag.ActiveTab ?? "properties";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 13 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
Write(Scripts.Render("~/bundles/project/modules"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");

            
            #line 16 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.Raw(Resources.Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 17 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                      Write(Html.Raw(Resources.Labels.FirstNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                     Write(Html.Raw(Resources.Labels.LastNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Select\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.Raw(Resources.Labels.Select));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unselect\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                     Write(Html.Raw(Resources.Labels.Unselect));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                             Write(Html.Raw(Resources.Labels.SearchUserGroups));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUsers\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                        Write(Html.Raw(Resources.Labels.SearchUsers));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 27 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
Write(Styles.Render("~/Content/Style/Project/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

            
            #line 29 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
 using (Html.BeginForm("EditPronto", "Modules")) { 

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-editModule\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 31 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
   Write(Html.Partial("Controls/_ProntoModuleDialogTitle", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 33 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 34 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 35 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 36 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProntoModuleType));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.IsReadOnly));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CaseServerId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 39 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CanModify));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

            
            #line 41 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
       Write(Html.Hidden("ModelName", Model.GetType()));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" id=\"activeTab\"");

WriteLiteral(" class=\"hidden\"");

WriteAttribute("tab", Tuple.Create(" tab=\"", 1608), Tuple.Create("\"", 1624)
            
            #line 42 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
, Tuple.Create(Tuple.Create("", 1614), Tuple.Create<System.Object, System.Int32>(activeTab
            
            #line default
            #line hidden
, 1614), false)
);

WriteLiteral("></div>\r\n            <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"v-moduleEditorTabs\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" data-tab=\"properties\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 44 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                                                                         Write(Resources.Labels.Properties);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 45 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.UsersOrGroups));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                        ");

            
            #line 48 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Name, title: Resources.Labels.ModuleName, htmlAttributes: Html.GetHtmlAttributes("input-name", Model.IsReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 51 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.OriginatingPhoneNumber, title: Resources.Labels.OriginatingPhoneNumber, htmlAttributes: Html.GetHtmlAttributes("input-phone", false, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 54 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.PhoneTemplate, title: Resources.Labels.PhoneTemplate, htmlAttributes: Html.GetHtmlAttributes("h-phoneTemplate-autocomplete", Model.IsReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 55 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.PhoneTemplateId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 57 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.MaxAgents, title: Resources.Labels.MaxAgents, sectionClasses: null, htmlAttributes: null));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 59 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.MaxLines, title: Resources.Labels.MaxLines, sectionClasses: null, htmlAttributes: null));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 61 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionAutoCompleteFor(x => x.ProntoName, x => x.ProntoNo, title: Resources.Labels.TelephonyServer, htmlAttributes: Html.GetHtmlAttributes("h-prontoServers-autocomplete", Model.IsReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 63 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.CaseServerName, title: Resources.Labels.NumberServer, htmlAttributes: Html.GetHtmlAttributes("h-numberServers-autocomplete", Model.IsReadOnly, false, null)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 64 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.CaseServerNo, new { alternativeName = "CaseServerNo" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                        ");

            
            #line 66 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.ProjectSampleAssignmenMode));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 68 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                         if (Model.ProjectSampleAssignmenMode == SampleAssignmentModeType.Group)
                        {
                       Write(Html.SectionTextBoxFor(x => x.InterviewerGroup, title: Resources.Labels.SampleGroup, htmlAttributes: Html.GetHtmlAttributes(Model.IsReadOnly)));
                        }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 71 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.PhoneFieldName, title: Resources.Labels.PhoneFieldName, htmlAttributes: Html.GetHtmlAttributes(Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 73 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                                                 Write(Html.LabelFor(x => x.ProjectsToMonitor, Resources.Labels.Monitoring + ":"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                                <input");

WriteLiteral(" class=\"h-MonitoringModules-autocomplete\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("                                ");

            
            #line 75 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                           Write(Html.HiddenFor(x => x.ProjectsToMonitorJson));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n\r\n");

WriteLiteral("                        ");

            
            #line 79 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.EditorFor(m => m.LineAssignment));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                        <div>");

            
            #line 81 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                       Write(Html.ValidationMessageFor(m => m.LineAssignment.IsOutbound));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                        <div>");

            
            #line 82 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                       Write(Html.ValidationMessageFor(m => m.LineAssignment.IsPreview));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    </div>\r\n\r\n");

WriteLiteral("                    ");

            
            #line 85 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
               Write(Html.Partial("Controls/_UserTab"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" data-tab=\"Advanced\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 87 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                                                           Write(Resources.Labels.Agents);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 88 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.UseAutomaticCallDisposition, Resources.Labels.UseAutomaticCallDisposition, null, new { alternativeName = "UseAutomaticCallDisposition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 90 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.NbRingBeforeNoAnswer, title: Resources.Labels.NbRingBeforeNoAnswer, sectionClasses: null, htmlAttributes: null));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        \r\n");

WriteLiteral("                        ");

            
            #line 92 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.CallProgressAnalysis, Resources.Labels.CallProgressAnalysis, null, new { alternativeName = "CallProgressAnalysis" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 94 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.TalkToAnsweringMachine, Resources.Labels.TalkToAnsweringMachine));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 96 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionBooleanRadioButtonFor(x => x.Advanced.CadenceChecked, Resources.Labels.Cadence, Resources.Labels.Automatic, Resources.Labels.Manual));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("                        ");

            
            #line 99 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.DesiredDropRate, Resources.Labels.DesiredDropRate, !Model.Advanced.CadenceChecked ? string.Empty : "hidden", null));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 101 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.Cadence, Resources.Labels.CadenceRate, Model.Advanced.CadenceChecked ? string.Empty : "hidden", null));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 103 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsIVRScriptName, Resources.Labels.TransferOnAnsIVRScriptName, new { htmlAttributes = "h-ivrScriptsTransferOnAnsIVRScriptName-autocomplete", alternativeName = "TransferOnAnsIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 104 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsIVRScriptName, new { alternativeName = "TransferOnAnsIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 106 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, Resources.Labels.TransferOnAnsMachineIVRScriptName, new { htmlAttributes = "h-ivrScriptsTransferOnAnsMachineIVRScriptName-autocomplete", alternativeName = "TransferOnAnsMachineIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 107 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, new { alternativeName = "TransferOnAnsMachineIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 109 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnDropIVRScriptName, Resources.Labels.TransferOnDropIVRScriptName, new { htmlAttributes = "h-ivrScriptsTransferOnDropIVRScriptName-autocomplete", alternativeName = "TransferOnDropIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 110 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.Advanced.TransferOnDropIVRScriptName, new { alternativeName = "TransferOnDropIVRScriptName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 112 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.MaxTimeBeforeDrop, title: Resources.Labels.MaxTimeBeforeDrop, sectionClasses: null, htmlAttributes: null));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n            </div>\r\n        </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");

            
            #line 117 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
             if (Model.CanModify)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

WriteAttribute("value", Tuple.Create(" value=\"", 7630), Tuple.Create("\"", 7660)
, Tuple.Create(Tuple.Create("", 7638), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
, 7638), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                    <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 119 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                                                                                                                      Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 120 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 122 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
                                                                                                                    Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 123 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n");

            
            #line 125 "..\..\Areas\Project\Views\Modules\HybridViewModel.cshtml"
} 

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
