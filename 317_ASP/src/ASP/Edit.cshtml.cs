#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    using Evsano.API.Entities;
    using Evsano.Framework.Configuration;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\Edit.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\Edit.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\Edit.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\Edit.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]

    #line hidden
    #line 1 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Edit.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Edit_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionnaireModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Edit_cshtml()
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
            
            #line 2 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
   
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

DefineSection("scripts", () => {
WriteLiteral("\r\n");

            
            #line 8 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
      var bg = ViewHelpers.GetSurveyEngineSafeSchemeUrl();


WriteLiteral("\r\n\r\n");

            
            #line 10 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
    
WriteLiteral("    ");

            
            #line 10 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
Write(Scripts.Render(bg + "Scripts/a4.datatables.js"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

            
            #line 13 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
Write(Scripts.Render("~/bundles/questionnaireEditor"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

            
            #line 16 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
Write(Html.Partial("_QuestionnaireResources", Model.HasAdvanceLogicAccess));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        questionnaireEditor.Id = ");

            
            #line 19 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                            Write(Model.QuestionnaireId);

            
            #line default
            #line hidden
WriteLiteral("\r\n        questionnaireEditor.configuration = JSON.parse(");

            
            #line 20 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                             Write(Html.Raw(Model.EditorConfig));

            
            #line default
            #line hidden
WriteLiteral(");\r\n        questionnaireEditor.openEndDisplayTypes = JSON.parse(");

            
            #line 21 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                               Write(Html.Raw(Model.OpenEndTypes));

            
            #line default
            #line hidden
WriteLiteral(");\r\n        questionnaireEditor.gridRowTypes = JSON.parse(");

            
            #line 22 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                       Write(Html.Raw(Model.RowTypes));

            
            #line default
            #line hidden
WriteLiteral(");\r\n        questionnaireEditor.choiceListMaxRowCount = ");

            
            #line 23 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                Write(Model.ChoiceListMaxRowCount);

            
            #line default
            #line hidden
WriteLiteral(";\r\n        questionnaireEditor.allowAdvanceLogic =  ");

            
            #line 24 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                            Write(Model.HasAdvanceLogicAccess.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        questionnaireEditor.maxQuestionsCopy = ");

            
            #line 25 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                         Write(Html.Raw(ConfigManager.ApplicationConfig.GetInt("Questionnaire_MaxQuestionsCopy", 99)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        questionnaireEditor.useS2 = ");

            
            #line 26 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                               Write(Model.UseS2.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n");

WriteLiteral("        ");

            
            #line 27 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
   Write(SecurityHelper.WriteCanModify(Model.CanModify));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </script>\r\n");

});

WriteLiteral("\r\n");

DefineSection("styles", () => {
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 31 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 35 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"button important preview-button v-previewSurvey\"");

WriteLiteral(">");

            
            #line 37 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                    Write(Labels.Preview);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"block-mask\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" id=\"questionnaireContainer\"");

WriteLiteral(" class=\"questionnaire-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"left-panel v-leftPanel no-print\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"q-totals qTotals\"");

WriteLiteral("></div>\r\n\r\n            <div");

WriteLiteral(" class=\"left-content\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 45 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
           Write(Html.Partial("_QuestionSelector", Model.SelectorModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"questionnaire-mode-switcher v-questionnaireModeSwitcher clearfix\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">View:</span>\r\n                <div");

WriteLiteral(" class=\"switch\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"questionnaireMode1\"");

WriteLiteral(" name=\"questionnaireMode\"");

WriteLiteral(" value=\"edit\"");

WriteLiteral(" checked />\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"questionnaireMode2\"");

WriteLiteral(" name=\"questionnaireMode\"");

WriteLiteral(" value=\"structure\"");

WriteLiteral(" />\r\n                    <label");

WriteLiteral(" for=\"questionnaireMode1\"");

WriteLiteral(" class=\"cb-enable selected\"");

WriteLiteral("><span>");

            
            #line 53 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                                                      Write(Labels.Edit);

            
            #line default
            #line hidden
WriteLiteral("</span></label>\r\n                    <label");

WriteLiteral(" for=\"questionnaireMode2\"");

WriteLiteral(" class=\"cb-disable\"");

WriteLiteral("><span>Structure</span></label>\r\n                </div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"back-to-top h-backtotop\"");

WriteLiteral(">");

            
            #line 57 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                 Write(Labels.BackToTop);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"right-panel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"surveyOptions\"");

WriteLiteral(" class=\"dataTables_wrapper survey-options no-print a4s-datatable\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"toolBar-wrapper v-toolBarWrapper\"");

WriteLiteral(">\r\n");

            
            #line 61 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 61 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                     if (Model.CanModify)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"toolBar hidden clearfix v-toolbar\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" id=\"moveTo\"");

WriteLiteral(" class=\"button\"");

WriteLiteral(">");

            
            #line 63 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                        Write(Labels.MoveTo);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n                        <div");

WriteLiteral(" class=\"questions-only v-questionsOnly\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" id=\"addSelectedToLibrary\"");

WriteLiteral(" class=\"button\"");

WriteLiteral(">");

            
            #line 65 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                          Write(Labels.AddToLibrary);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                        </div>\r\n\r\n                        <div");

WriteLiteral(" id=\"copySelected\"");

WriteLiteral(" class=\"button button-copy\"");

WriteLiteral(">");

            
            #line 68 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                             Write(Labels.Copy);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                        <div");

WriteLiteral(" id=\"deleteSelected\"");

WriteLiteral(" class=\"button button-delete\"");

WriteLiteral(">");

            
            #line 69 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                 Write(Labels.Delete);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n                        <div");

WriteLiteral(" id=\"activateSelectedQuestion\"");

WriteLiteral(" class=\"button\"");

WriteLiteral(">");

            
            #line 71 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                    Write(Labels.Activate);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                        <div");

WriteLiteral(" id=\"deactivateSelectedQuestion\"");

WriteLiteral(" class=\"button\"");

WriteLiteral(">");

            
            #line 72 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                      Write(Labels.Deactivate);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    </div>\r\n");

            
            #line 74 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"expand-collapse\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"v-expandAll item\"");

WriteLiteral(">");

            
            #line 77 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                          Write(Labels.ExpandAll);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <span>/</span>\r\n                    <span");

WriteLiteral(" class=\"v-collapseAll item\"");

WriteLiteral(">");

            
            #line 79 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                            Write(Labels.CollapseAll);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                </div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" id=\"structureQuestionnaireContainer\"");

WriteLiteral(" class=\"v-structureQuestionnaireContainer\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" data-loaded=\"false\"");

WriteLiteral("></div>\r\n\r\n            <div");

WriteLiteral(" id=\"structureBlocksContainer\"");

WriteLiteral(" class=\"blocks-container v-structureBlockContainer\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" data-loaded=\"false\"");

WriteLiteral("></div>\r\n\r\n            <div");

WriteLiteral(" id=\"blocksContainer\"");

WriteLiteral(" class=\"blocks-container v-editBlockContainer\"");

WriteLiteral(">\r\n");

            
            #line 85 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                
            
            #line default
            #line hidden
            
            #line 85 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                  
                    if (Model.Blocks != null)
                    {
                        foreach (var block in Model.Blocks)
                        {

            
            #line default
            #line hidden
            
            #line 89 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                       Write(Html.Partial("_BlockPanel", new QuestionnaireBlockModel(block, Model.Configuration)));

            
            #line default
            #line hidden
            
            #line 90 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" class=\"v-questionSkipEditor v-inlineLogicEditor\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 95 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
       Write(Html.Partial("Logic/_LogicEditor", new Torrira.SAT.DAL.Entities.SkipLogic()));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"deleteBlockContainer\"");

WriteLiteral(" class=\"basic-popup-message delete-container hidden h-popupMessage\"");

WriteLiteral(">\r\n            <span>");

            
            #line 98 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
             Write(Html.Raw(InlineTexts.DeleteBlockConfirmation));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\r\n            <div");

WriteLiteral(" class=\"delete-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"conflict-items v-conflictItems\"");

WriteLiteral(">\r\n                    <span>");

            
            #line 101 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                     Write(Html.Raw(InlineTexts.DeleteItemConflicts));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <ul");

WriteLiteral(" class=\"item-container-list\"");

WriteLiteral("></ul>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"deleteQuestionContainer\"");

WriteLiteral(" class=\"basic-popup-message delete-container hidden h-popupMessage\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"deleteTitle\"");

WriteLiteral(">");

            
            #line 108 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                 Write(Html.Raw(InlineTexts.DeleteQuestionConfirmation));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\r\n            <div");

WriteLiteral(" class=\"delete-content\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"conflict-items v-conflictItems\"");

WriteLiteral(">\r\n                    <span>");

            
            #line 111 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                     Write(Html.Raw(InlineTexts.DeleteItemConflicts));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <ul");

WriteLiteral(" class=\"item-container-list\"");

WriteLiteral("></ul>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"previewQuestionContainer\"");

WriteLiteral(" class=\"basic-popup-message hidden h-popupMessage\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"preview-container\"");

WriteLiteral("></div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"addEditMultipleForGrids\"");

WriteLiteral(" class=\"basic-popup-message hidden h-popupMessage\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"columnDivision\"");

WriteLiteral(">\r\n                <p>");

            
            #line 120 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
              Write(Labels.GridColumnLabels);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                <textarea");

WriteLiteral(" class=\"columnValues\"");

WriteLiteral(" style=\"height: 100px; width: 95%;\"");

WriteLiteral("></textarea>\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"rowDivision\"");

WriteLiteral(">\r\n                <p>");

            
            #line 123 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
              Write(Labels.GridRowLabels);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                <textarea");

WriteLiteral(" class=\"rowValues\"");

WriteLiteral(" style=\"height: 100px; width: 95%;\"");

WriteLiteral("></textarea>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"renameVariablesForGrids\"");

WriteLiteral(" class=\"basic-popup-message hidden h-popupMessage\"");

WriteLiteral(">\r\n            <div><strong>");

            
            #line 128 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                    Write(InlineTexts.AutoRenameVariables);

            
            #line default
            #line hidden
WriteLiteral("</strong></div>\r\n            <div>\r\n                <label>\r\n                    <" +
"input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"autoRenameVariables\"");

WriteLiteral(" value=\"0\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />");

            
            #line 131 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                                            Write(InlineTexts.AutoRenameVariablesByName);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </label>\r\n            </div>\r\n            <div>\r\n                " +
"<label>\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"autoRenameVariables\"");

WriteLiteral(" value=\"1\"");

WriteLiteral(" />");

            
            #line 136 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                              Write(InlineTexts.AutoRenameVariablesByTexts);

            
            #line default
            #line hidden
WriteLiteral(" :\r\n                </label>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"PrefixText\"");

WriteLiteral(" class=\"renameByTextValue\"");

WriteLiteral(" />\r\n            </div>\r\n            <div><strong>");

            
            #line 139 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                    Write(InlineTexts.GenerateNameUsing);

            
            #line default
            #line hidden
WriteLiteral("</strong></div>\r\n            <div>\r\n                <label>\r\n                   " +
" <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"namingOptions\"");

WriteLiteral(" value=\"0\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />");

            
            #line 142 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                                         Write(InlineTexts.GenerateNameUsingAlphabetical);

            
            #line default
            #line hidden
WriteLiteral(" : Q1_A1, Q1_B1\r\n                </label>\r\n            </div>\r\n            <div>" +
"\r\n                <label>\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"namingOptions\"");

WriteLiteral(" value=\"1\"");

WriteLiteral(" />");

            
            #line 146 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                            Write(InlineTexts.GenerateNameUsingRowColumn);

            
            #line default
            #line hidden
WriteLiteral(" : Q1_R1_C1\r\n                </label>\r\n            </div>\r\n            <div>\r" +
"\n                <label>\r\n                    <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"namingOptions\"");

WriteLiteral(" value=\"2\"");

WriteLiteral(" />");

            
            #line 150 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                                                            Write(InlineTexts.GenerateNameUsingColumnRow);

            
            #line default
            #line hidden
WriteLiteral(" : Q1_C1_R1\r\n                </label>\r\n            </div>\r\n        </div>" +
"\r\n\r\n        <div");

WriteLiteral(" id=\"addToLibraryContainer\"");

WriteLiteral(" class=\"basic-popup-message hidden h-popupMessage\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container v-libraryQuestionName\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label v-requiredField\"");

WriteLiteral(">");

            
            #line 155 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                               Write(Labels.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-libraryName\"");

WriteLiteral(" value=\"{0}\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"ui-control-container v-requiredField\"");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 158 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
                                         Write(Labels.Category);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <select");

WriteLiteral(" class=\"v-questionCategory\"");

WriteLiteral("></select>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"changeQuestionType\"");

WriteLiteral(" style=\"display: none; background-color: White;\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 163 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
       Write(Html.Partial("_ChangeQuestionType", Model.ChangeTypeModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"moveToPanel\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 166 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
       Write(Html.Partial("_MoveToPanel"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" id=\"splitBlockPanel\"");

WriteLiteral(" class=\"basic-popup-message hidden\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 169 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
       Write(Html.Partial("_SplitBlockPanel"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 172 "C:\InetPub\Projects2\7\Site\Areas\Survey\Views\Questionnaire\Edit.cshtml"
   Write(Html.Partial("Controls/_OpenEndSettingsEditor", new OpenEndSettingsEditorModel {UseS2 = Model.UseS2 }));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
