#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using A4Survey.Helpers;
    using Evsano.API.MultiMode;

    public class _Page_Areas_Project_Views_Modules_OutboundViewModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.OutboundViewModel>
    {
        public _Page_Areas_Project_Views_Modules_OutboundViewModel_cshtml()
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
            Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
            object ActiveTab = ViewBag.ActiveTab == null ? "properties" : ViewBag.ActiveTab;
            WriteLiteral("\r\n\r\n");

            DefineSection("scripts", () =>
            {
                WriteLiteral("\r\n");
                WriteLiteral("    ");
                Write(Scripts.Render("~/bundles/project/modules"));
                WriteLiteral("\r\n\r\n    <script");
                WriteLiteral(" type=\"text/javascript\"");
                WriteLiteral(">\r\n        var resources = {\r\n            \"UserName\": \"");
                Write(Html.Raw(Resources.Labels.UserName));
                WriteLiteral("\",\r\n            \"FirstName\": \"");
                Write(Html.Raw(Resources.Labels.FirstNameGrid));
                WriteLiteral("\",\r\n            \"LastName\": \"");
                Write(Html.Raw(Resources.Labels.LastNameGrid));
                WriteLiteral("\",\r\n            \"Select\": \"");
                Write(Html.Raw(Resources.Labels.Select));
                WriteLiteral("\",\r\n            \"Unselect\": \"");
                Write(Html.Raw(Resources.Labels.Unselect));
                WriteLiteral("\",\r\n            \"SearchUserGroups\": \"");
                Write(Html.Raw(Resources.Labels.SearchUserGroups));
                WriteLiteral("\",\r\n            \"SearchUsers\": \"");
                Write(Html.Raw(Resources.Labels.SearchUsers));
                WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
            });

            WriteLiteral("\r\n");

            DefineSection("styles", () =>
            {
                WriteLiteral("\r\n");
                WriteLiteral("    ");
                Write(Styles.Render("~/Content/Style/Project/css"));
                WriteLiteral("\r\n");
            });

            WriteLiteral("\r\n");

            using (Html.BeginForm("EditPronto", "Modules"))
            {
                WriteLiteral("    <div");
                WriteLiteral(" class=\"modernEditor compact v-editModule\"");
                WriteLiteral(">\r\n");
                WriteLiteral("        ");
                Write(Html.Partial("Controls/_ProntoModuleDialogTitle", Model));
                WriteLiteral("\r\n        <div");
                WriteLiteral(" class=\"content\"");
                WriteLiteral(">\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.Id));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.ProjectId));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.Type));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.ProntoModuleType));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.IsReadOnly));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.CaseServerId));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.HiddenFor(x => x.CanModify));
                WriteLiteral("\r\n");
                WriteLiteral("            ");
                Write(Html.Hidden("ModelName", Model.GetType()));
                WriteLiteral("\r\n\r\n            <div");
                WriteLiteral(" id=\"activeTab\"");
                WriteLiteral(" class=\"hidden\"");
                WriteAttribute("tab", Tuple.Create(" tab=\"", 1610), Tuple.Create("\"", 1626)
                    , Tuple.Create(Tuple.Create("", 1616), Tuple.Create<System.Object, System.Int32>(ActiveTab
                    , 1616), false)
                    );
                WriteLiteral("></div>\r\n            <div");
                WriteLiteral(" class=\"content\"");
                WriteLiteral(">\r\n                <div");
                WriteLiteral(" class=\"v-moduleEditorTabs\"");
                WriteLiteral(">\r\n                    <div");
                WriteLiteral(" data-tab=\"properties\"");
                WriteLiteral(" data-tab-title=\"");
                Write(Resources.Labels.Properties);
                WriteLiteral("\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.UsersOrGroups));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.CaseProviderId));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.Name, Resources.Labels.ModuleName, Html.GetHtmlAttributes("input-name", Model.IsReadOnly)));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.OriginatingPhoneNumber, Resources.Labels.OriginatingPhoneNumber, Html.GetHtmlAttributes("input-phone")));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.PhoneTemplate, Resources.Labels.PhoneTemplate, Html.GetHtmlAttributes("h-phoneTemplate-autocomplete", Model.IsReadOnly)));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.PhoneTemplateId));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.LanguageName, Resources.Labels.Language, new { @class = "h-languages-autocomplete" }));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.Language, new { data_field = "Language" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.MaxAgents, Resources.Labels.MaxAgents, null, null));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.MaxLines, Resources.Labels.MaxLines, null, null));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.ProntoName, Resources.Labels.TelephonyServer, Html.GetHtmlAttributes("h-prontoServers-autocomplete", Model.IsReadOnly)));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.ProntoNo));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.IvrmmServerName, Resources.Labels.IvrmmServer, new { @class = "h-ivrmmServers-autocomplete" }));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.IvrmmServerNo, new { data_field = "IvrmmServerNo" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.QuestionnaireName, Resources.Labels.Questionnaire, Html.GetHtmlAttributes("h-questionnaires-autocomplete", Model.IsReadOnly)));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.QuestionnaireId, new { data_QuestionnaireId = Model.QuestionnaireId.GetValueOrDefault(0), data_field = "QuestionnaireId" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.AssociateAcdProjectName, Resources.Labels.AssociateAcdModule, new { @class = "h-acdAssociatedModule-autocomplete" }));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.AssociateAcdProjectId, new { data_field = "AssociateAcdProjectId" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.CaseServerName, Resources.Labels.NumberServer, Html.GetHtmlAttributes("h-numberServers-autocomplete", Model.IsReadOnly)));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.CaseServerNo, new { data_field = "CaseServerNo" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.ProjectSampleAssignmenMode));
                WriteLiteral("\r\n\r\n");
                if (Model.ProjectSampleAssignmenMode == SampleAssignmentModeType.Group)
                {
                    Write(Html.SectionTextBoxFor(x => x.InterviewerGroup, Resources.Labels.SampleGroup, Html.GetHtmlAttributes(Model.IsReadOnly)));
                }
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.PhoneFieldName, Resources.Labels.PhoneFieldName, Html.GetHtmlAttributes(Model.IsReadOnly)));
                WriteLiteral("\r\n\r\n                        <div");
                WriteLiteral(" class=\"section\"");
                WriteLiteral(">\r\n                            <div");
                WriteLiteral(" class=\"title\"");
                WriteLiteral(">");
                Write(Html.LabelFor(x => x.ProjectsToMonitor, Resources.Labels.Monitoring + ":"));
                WriteLiteral("</div>\r\n                            <div");
                WriteLiteral(" class=\"field\"");
                WriteLiteral(">\r\n                                <input");
                WriteLiteral(" class=\"h-MonitoringModules-autocomplete\"");
                WriteLiteral(" type=\"text\"");
                WriteLiteral(" value=\"\"");
                WriteLiteral(" />\r\n");
                WriteLiteral("                                ");
                Write(Html.HiddenFor(x => x.ProjectsToMonitorJson));
                WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.EditorFor(m => m.LineAssignment));
                WriteLiteral("\r\n                    </div>\r\n\r\n");
                WriteLiteral("                    ");
                Write(Html.Partial("Controls/_UserTab"));
                WriteLiteral("\r\n\r\n                    <div");
                WriteLiteral(" data-tab=\"Advanced\"");
                WriteLiteral(" data-tab-title=\"");
                Write(Resources.Labels.Agents);
                WriteLiteral("\"");
                WriteLiteral(">\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.Advanced.NbRingBeforeNoAnswer, Resources.Labels.NbRingBeforeNoAnswer, null, null));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionCheckBoxFor(x => x.Advanced.CallProgressAnalysis, Resources.Labels.CallProgressAnalysis, null, new { data_field = "CallProgressAnalysis" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionCheckBoxFor(x => x.Advanced.TalkToAnsweringMachine, Resources.Labels.TalkToAnsweringMachine, null, null));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsIVRScriptName, Resources.Labels.TransferOnAnsIVRScriptName, new { @class = "h-ivrScriptsTransferOnAnsIVRScriptName-autocomplete", data_field = "TransferOnAnsIVRScriptName" }));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsIVRScriptName, new { data_field = "TransferOnAnsIVRScriptName" }));
                WriteLiteral("\r\n\r\n");
                WriteLiteral("                        ");
                Write(Html.SectionTextBoxFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, Resources.Labels.TransferOnAnsMachineIVRScriptName, new { @class = "h-ivrScriptsTransferOnAnsMachineIVRScriptName-autocomplete", data_field = "TransferOnAnsMachineIVRScriptName" }));
                WriteLiteral("\r\n");
                WriteLiteral("                        ");
                Write(Html.HiddenFor(x => x.Advanced.TransferOnAnsMachineIVRScriptName, new { data_field = "TransferOnAnsMachineIVRScriptName" }));
                WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        " +
"<div");
                WriteLiteral(" class=\"footer\"");
                WriteLiteral(">\r\n");
                if (Model.CanModify)
                {
                    WriteLiteral("                <input");
                    WriteLiteral(" type=\"submit\"");
                    WriteLiteral(" id=\"submit1\"");
                    WriteLiteral(" class=\"button primary button-save\"");
                    WriteAttribute("value", Tuple.Create(" value=\"", 7197), Tuple.Create("\"", 7227)
                        , Tuple.Create(Tuple.Create("", 7205), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
                        , 7205), false)
                        );
                    WriteLiteral(" />\r\n");
                    WriteLiteral("                <span");
                    WriteLiteral(" class=\"link-button button-cancel\"");
                    WriteLiteral(" onclick=\"return modalDialog.close()\"");
                    WriteLiteral(">");
                    Write(Resources.Labels.Cancel);
                    WriteLiteral("</span>\r\n");
                }
                else
                {
                    WriteLiteral("                <span");
                    WriteLiteral(" class=\"link-button button-close\"");
                    WriteLiteral(" onclick=\"return modalDialog.close()\"");
                    WriteLiteral(">");
                    Write(Resources.Labels.Close);
                    WriteLiteral("</span>\r\n");
                }
                WriteLiteral("        </div>\r\n    </div>\r\n");
            }
        }
    }
}
#pragma warning restore 1591
