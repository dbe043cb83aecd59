#pragma warning disable 1591
using System;
using System.IO;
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
using Evsano.API.Entities;
using A4Survey.Areas.Survey.Models;

#line 1 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
using Resources;

#line default
#line hidden

namespace ASP
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/_BlockStructureItemPanel.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire__BlockStructureItemPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.QuestionnaireQuestionStructureModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire__BlockStructureItemPanel_cshtml()
        {
        }
        
        public override void Execute()
        {
            
            #line 2 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
 if (Model.BlockItem != null)
        {
            if (!(Model.BlockItem is IPageBreak))
            {
                IQuestion question = (IQuestion)Model.BlockItem;

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteAttribute("id", Tuple.Create(" id=\"", 453), Tuple.Create("\"", 476)
            
            #line 6 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 458), Tuple.Create<System.Object, System.Int32>(Model.BlockItemId
            
            #line default
            #line hidden
, 458), false)
);

WriteLiteral(" class=\"block-item-panel v-blockItemStructurePanel v-blockItemPanel\"");

WriteLiteral(">\r\n                        \r\n            <div");

WriteLiteral(" class=\"question-structure-display v-questionStructureDisplay\"");

WriteLiteral(">\r\n                <div");

WriteAttribute("class", Tuple.Create(" class=\"", 675), Tuple.Create("\"", 766)
, Tuple.Create(Tuple.Create("", 683), Tuple.Create("item-header", 683), true)
, Tuple.Create(Tuple.Create(" ", 694), Tuple.Create("v-itemHeader", 695), true)
, 
#line 8 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
Tuple.Create(Tuple.Create(" ", 707), Tuple.Create<System.Object, System.Int32>(Model.QuestionOpened ? "opened" : string.Empty
, 708), false)
, Tuple.Create(Tuple.Create(" ", 757), Tuple.Create("no-print", 758), true)
);

WriteLiteral(">\r\n");

            
            #line 9 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                      
                    if (Model.Options.DisplayQuestionCheckBox)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"question-check force-noprint v-questionCheck\"");

WriteLiteral(" />         \r\n");

            
            #line 11 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                               \r\n                    <span");

WriteLiteral(" class=\"question-title h-expandStructureQuestion h-questionTitle\"");

WriteLiteral(">&nbsp;");

            
            #line 12 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                              Write(question.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;\r\n\r\n                    <span");

WriteLiteral(" class=\"question-type-info\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 15 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                   Write(Labels.Type);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 15 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                   Write(Types.ResourceManager.GetString("QuestionTypes" + question.Type.Name));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </span>\r\n\r\n                    <div");

WriteLiteral(" class=\"inline-options block-item-options hidden\"");

WriteLiteral(">\r\n                        <a");

WriteAttribute("class", Tuple.Create(" class=\"", 1493), Tuple.Create("\"", 1583)
, Tuple.Create(Tuple.Create("", 1501), Tuple.Create("expand-question", 1501), true)
, Tuple.Create(Tuple.Create(" ", 1516), Tuple.Create("h-expandStructureQuestion", 1517), true)
, Tuple.Create(Tuple.Create(" ", 1542), Tuple.Create("v-expandButton", 1543), true)
, 
#line 17 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
Tuple.Create(Tuple.Create(" ", 1557), Tuple.Create<System.Object, System.Int32>(Model.CloseQuestionClass
, 1558), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1584), Tuple.Create("\"", 1616)
            
            #line 17 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 1592), Tuple.Create<System.Object, System.Int32>(Labels.Expand
            
            #line default
            #line hidden
, 1592), false)
);

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-lg fa-plus-circle\"");

WriteLiteral("></span></a>\r\n                        <a");

WriteAttribute("class", Tuple.Create(" class=\"", 1695), Tuple.Create("\"", 1787)
, Tuple.Create(Tuple.Create("", 1703), Tuple.Create("expand-question", 1703), true)
, Tuple.Create(Tuple.Create(" ", 1718), Tuple.Create("h-expandStructureQuestion", 1719), true)
, Tuple.Create(Tuple.Create(" ", 1744), Tuple.Create("v-collapseButton", 1745), true)
, 
#line 18 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
Tuple.Create(Tuple.Create("  ", 1761), Tuple.Create<System.Object, System.Int32>(Model.OpenQuestionClass
, 1763), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1788), Tuple.Create("\"", 1822)
            
            #line 18 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 1796), Tuple.Create<System.Object, System.Int32>(Labels.Collapse
            
            #line default
            #line hidden
, 1796), false)
);

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-lg fa-minus-circle\"");

WriteLiteral("></span></a>\r\n                    </div>\r\n                </div>\r\n                           \r\n                <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1977), Tuple.Create("\"", 2063)
, Tuple.Create(Tuple.Create("", 1985), Tuple.Create("structure-question-content", 1985), true)
, Tuple.Create(Tuple.Create(" ", 2011), Tuple.Create("v-structureQuestionContent", 2012), true)
, 
#line 20 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
Tuple.Create(Tuple.Create(" ", 2038), Tuple.Create<System.Object, System.Int32>(Model.OpenQuestionClass
, 2039), false)
);

WriteLiteral(" data-qtypename=\"");

            
            #line 20 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                                   Write(question.Type.Name);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">                  \r\n                    <div");

WriteLiteral(" class=\"question-structure content-panel v-questionStructure\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("                        ");

            
            #line 23 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                   Write(Html.Partial("StructurePanels/_BasicQuestionPanel", new BasicQuestionPanelModel(question, Model.Options.DisplayText)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 26 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                        if (question.Type.Name == "ChoiceGrid" || question.Type.Name == "GridTypes" || question.Type.Name == "ImageChoiceGrid" || question.Type.Name == "HybridGrid")
                        {
                            if (Model.Options.DisplayColumnsAndRows)
                            {
                                
            
            #line default
            #line hidden
            
            #line 29 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                           Write(Html.Partial("StructurePanels/_QuestionRowsColumnsPanel", new QuestionRowsColumnsPanelModel((Model.BlockItem as IQuestion))));

            
            #line default
            #line hidden
            
            #line 29 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                                                                              
                            }
                        }
                        else if (Model.Options.DisplayChoices)
                        {
                            
            
            #line default
            #line hidden
            
            #line 33 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                       Write(Html.Partial("StructurePanels/_QuestionChoicesPanel", new QuestionChoicesPanelModel(question)));

            
            #line default
            #line hidden
            
            #line 33 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                                                       
                        }

            
            #line default
            #line hidden
WriteLiteral("                        ");

            
            #line 35 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    if (Model.Options.DisplaySettings)
                    {
                        
            
            #line default
            #line hidden
            
            #line 37 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                   Write(Html.Partial("StructurePanels/_QuestionSettingsPanel", new QuestionSettingsPanelModel()
                   {
                       Question = question,
                       QuestionnaireId = Model.QuestionnaireId,
                       BlockItemId = Model.BlockItem.Id,
                       Language = Model.Language,
                       DisplayS1Settings = Model.Options.DisplayS1Settings,
                       IsAdvancedSettings = false
                   }));

            
            #line default
            #line hidden
            
            #line 44 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                   
                    }

            
            #line default
            #line hidden
WriteLiteral("                        ");

            
            #line 46 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    if (Model.Options.DisplayAdvancedSettings)
                    {
                        
            
            #line default
            #line hidden
            
            #line 48 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                   Write(Html.Partial("StructurePanels/_QuestionSettingsPanel", new QuestionSettingsPanelModel()
                   {
                       Question = question,
                       QuestionnaireId = Model.QuestionnaireId,
                       BlockItemId = Model.BlockItem.Id,
                       Language = Model.Language,
                       DisplayS1Settings = Model.Options.DisplayS1Settings,
                       IsAdvancedSettings = true
                   }));

            
            #line default
            #line hidden
            
            #line 55 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                   
                    }

            
            #line default
            #line hidden
WriteLiteral(" \r\n");

WriteLiteral("                    ");

            
            #line 57 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
               if (Model.Options.DisplaySkipLogic)
                {
                    
            
            #line default
            #line hidden
            
            #line 59 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
               Write(Html.Partial("StructurePanels/_QuestionLogicPanel", new QuestionLogicPanelModel(question)));

            
            #line default
            #line hidden
            
            #line 59 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                            
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                    ");

            
            #line 62 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
               if (Model.Options.DisplayAdvanceLogic)
                    {
                        if (question.PreLoadActions.Count() > 0 || question.PostAnswerActions.Count() > 0)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <div");

WriteLiteral(" class=\"simple-section-title\"");

WriteLiteral(">");

            
            #line 65 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                      Write(Labels.AdvancedLogic);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 66 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                               Write(Html.Partial("StructurePanels/_QuestionBranchExitLogicPanel", new QuestionBranchExitLogicPanelModel(question, Model.Language)));

            
            #line default
            #line hidden
            
            #line 66 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                                                          
                            
            
            #line default
            #line hidden
            
            #line 67 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                       Write(Html.Partial("StructurePanels/_QuestionActionsPanel", new QuestionLogicPanelModel(question)));

            
            #line default
            #line hidden
            
            #line 67 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                     
                        }
                    }

            
            #line default
            #line hidden
WriteLiteral("                        \r\n");

            
            #line 71 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    if (Model.Options.DisplayVariables || Model.Options.DisplayReferences)
                    {

            
            #line default
            #line hidden
WriteLiteral("                            <div");

WriteLiteral(" class=\"simple-section-title\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

            
            #line 74 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                           Write(Titles.VariablesAndReferences);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n");

            
            #line 76 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 78 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    if (Model.Options.DisplayVariables)
                    {
                        
            
            #line default
            #line hidden
            
            #line 80 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                   Write(Html.Partial("StructurePanels/_QuestionVariablesPanel", new QuestionVariablesPanelModel(question)));

            
            #line default
            #line hidden
            
            #line 80 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                              
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 82 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                    if (Model.Options.DisplayReferences)
                    {
                        
            
            #line default
            #line hidden
            
            #line 84 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                   Write(Html.Partial("StructurePanels/_QuestionReferencesPanel", new QuestionStructurePanelModel(question)));

            
            #line default
            #line hidden
            
            #line 84 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                                                                                                                    
                    }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n                </div>\r\n            </div>\r\n        </" +
"div>\r\n");

            
            #line 89 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"

            }
            else
            {
                if (Model.Options.DisplayPageBreaks)
                {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteAttribute("id", Tuple.Create(" id=\"", 6598), Tuple.Create("\"", 6621)
            
            #line 93 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
, Tuple.Create(Tuple.Create("", 6603), Tuple.Create<System.Object, System.Int32>(Model.BlockItemId
            
            #line default
            #line hidden
, 6603), false)
);

WriteLiteral(" class=\"block-item-panel v-blockItemStructurePanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"page-break\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

            
            #line 95 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                             Write(Labels.PageBreak);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n        </div>\r\n");

            
            #line 98 "E:\Project\AutomationTorrira\WEB-APP\dynamic\Acuity\app\Areas\Survey\Views\Questionnaire\_BlockStructureItemPanel.cshtml"
                }
            }
        }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
