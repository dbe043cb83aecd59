#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.IO;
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
    
    #line 2 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
    using Evsano.API.Projects;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 3 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Modules/ManualViewModel.cshtml")]
    public class _Page_Areas_Project_Views_Modules_ManualViewModel_cshtml : System.Web.Mvc.WebViewPage<ManualViewModel>
    {

    public _Page_Areas_Project_Views_Modules_ManualViewModel_cshtml()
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
WriteLiteral("\r\n");

            
            #line 8 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
  
    Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
    var pivot = ViewBag.ActiveTab != null ? ViewBag.ActiveTab : "properties";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 13 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
Write(Scripts.Render("~/bundles/project/modules"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");

            
            #line 17 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                    Write(Html.Raw(Resources.Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FirstName\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                     Write(Html.Raw(Resources.Labels.FirstNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastName\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                    Write(Html.Raw(Resources.Labels.LastNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Select\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                  Write(Html.Raw(Resources.Labels.Select));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Unselect\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                    Write(Html.Raw(Resources.Labels.Unselect));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                            Write(Html.Raw(Resources.Labels.SearchUserGroups));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchUsers\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                       Write(Html.Raw(Resources.Labels.SearchUsers));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 32 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
Write(Styles.Render("~/Content/Style/Project/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

            
            #line 37 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
   
    using (Html.BeginForm("EditPronto", "Modules"))
    {

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact v-editModule\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 40 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
   Write(Html.Partial("Controls/_ProntoModuleDialogTitle", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 42 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Id));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 43 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 44 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.Type));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 45 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.ProntoModuleType));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 46 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.IsReadOnly));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 47 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CaseServerId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 48 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.HiddenFor(x => x.CanModify));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 49 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
       Write(Html.Hidden("ModelName", Model.GetType()));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div");

WriteLiteral(" id=\"activeTab\"");

WriteLiteral(" class=\"hidden\"");

WriteAttribute("tab", Tuple.Create(" tab=\"", 1608), Tuple.Create("\"", 1624)
            
            #line 51 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
, Tuple.Create(Tuple.Create("", 1614), Tuple.Create<System.Object, System.Int32>(pivot
            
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

            
            #line 54 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                                                               Write(Resources.Labels.Properties);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 55 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.UsersOrGroups));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 57 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.ModuleName, Html.GetHtmlAttributes("input-name", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 59 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.OriginatingPhoneNumber, Resources.Labels.OriginatingPhoneNumber, Html.GetHtmlAttributes("input-phone")));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 61 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.PhoneTemplate, Resources.Labels.PhoneTemplate, Html.GetHtmlAttributes("h-phoneTemplate-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 62 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.PhoneTemplateId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 64 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.MaxAgents, Resources.Labels.MaxAgents));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 66 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.MaxLines, Resources.Labels.MaxLines));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 68 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionAutoCompleteFor(x => x.ProntoName, x => x.ProntoNo, Resources.Labels.TelephonyServer, Html.GetHtmlAttributes("h-prontoServers-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 70 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionAutoCompleteFor(x => x.CaseServerName, x => x.CaseServerNo, Resources.Labels.NumberServer, Html.GetHtmlAttributes("h-numberServers-autocomplete", Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 72 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.ProjectSampleAssignmenMode));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 74 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                    
                        if (Model.ProjectSampleAssignmenMode == Evsano.API.MultiMode.SampleAssignmentModeType.Group)
                        {
                            
            
            #line default
            #line hidden
            
            #line 76 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                       Write(Html.SectionTextBoxFor(x => x.InterviewerGroup, Resources.Labels.SampleGroup, Html.GetHtmlAttributes(Model.IsReadOnly)));

            
            #line default
            #line hidden
            
            #line 76 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                                                                                                                                         
                        }
                    

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 79 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.PhoneFieldName, Resources.Labels.PhoneFieldName, Html.GetHtmlAttributes(Model.IsReadOnly)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                        <div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 81 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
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

            
            #line 84 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                           Write(Html.HiddenFor(x => x.ProjectsToMonitorJson));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n");

WriteLiteral("                        ");

            
            #line 87 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.EditorFor(m => m.LineAssignment));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n");

WriteLiteral("                    ");

            
            #line 90 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
               Write(Html.Partial("Controls/_UserTab"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <div");

WriteLiteral(" data-tab=\"Advanced\"");

WriteLiteral(" data-tab-title=\"");

            
            #line 92 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                                                     Write(Resources.Labels.Agents);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("                        ");

            
            #line 94 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.UseAutomaticCallDisposition, Resources.Labels.UseAutomaticCallDisposition, null, new { id = "UseAutomaticCallDisposition" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 96 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.NbRingBeforeNoAnswer, Resources.Labels.NbRingBeforeNoAnswer));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 98 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.CallProgressAnalysis, Resources.Labels.CallProgressAnalysis, null, new { id = "CallProgressAnalysis" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 100 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionCheckBoxFor(x => x.Advanced.TalkToAnsweringMachine, Resources.Labels.TalkToAnsweringMachine));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                        ");

            
            #line 102 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, Resources.Labels.TransferOnAnsMachineIVRScriptName, new { id = "h-ivrScriptsTransferOnAnsMachineIVRScriptName-autocomplete", name="TransferOnAnsMachineIVRScriptName"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                        ");

            
            #line 103 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                   Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, new { id = "TransferOnAnsMachineIVRScriptName"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n    " +
"    </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n");

            
            #line 111 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
             if (Model.CanModify)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"submit1\"");

WriteLiteral(" class=\"button primary button-save\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5870), Tuple.Create("\"", 5900)
, Tuple.Create(Tuple.Create("", 5878), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
            
            #line 113 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                                                                             , 5878), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 114 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                                                                                                          Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 115 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 118 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
                                                                                                         Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 119 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n");

            
            #line 121 "..\..\Areas\Project\Views\Modules\ManualViewModel.cshtml"
    }

            
            #line default
            #line hidden
}
    }
}
#pragma warning restore 1591
