#pragma warning disable 1591

namespace ASP
{
    using Evsano.Resources;
    using A4Survey.Areas.Survey.Models;
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web;
#line 1 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
    using A4Survey.Areas.Survey.Models;

#line default
#line hidden

    using MelviVio.Web.Controls.Grids;
    using MelviVio.Web.Controls;
    using Torrira.SAT.DAL.Entities;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.WebPages.Razor", "8.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Editors/_GridEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__GridEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.GridQuestionModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Editors__GridEditor_cshtml()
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
WriteLiteral("<div");

WriteLiteral(" class=\"editor-content\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"question-main-content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 36 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
   Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

#line default
#line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" id=\"gridEditor\"");

WriteLiteral(" class=\"gridEditor ui-control-container\"");

WriteLiteral(" data-grid-type=\"");

#line 39 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                           Write(Model.QuestionType);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" ID=\"ColumnsData\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" data-name=\"columns\"");

WriteAttribute("value", Tuple.Create(" value=\"", 396), Tuple.Create("\"", 418)
, Tuple.Create(Tuple.Create("", 404), Tuple.Create<System.Object, System.Int32>(Model.Columns
, 404), false)
);

WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" ID=\"RowsData\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" data-name=\"rows\"");

WriteAttribute("value", Tuple.Create(" value=\"", 505), Tuple.Create("\"", 524)
, Tuple.Create(Tuple.Create("", 513), Tuple.Create<System.Object, System.Int32>(Model.Rows
, 513), false)
);

WriteLiteral(" />\r\n\r\n");

#line 48 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
              
                bool hide = Model.Basic.UseS2 && Model.IsNetPromoter;

                if (!hide)
                {
                    if (Model.IsRunningTotal)
                    {

#line default
#line hidden
WriteLiteral("                    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" ID=\"TotalRowLeftLabel\"");

WriteLiteral(" class=\"v-translatableSetting\"");

WriteLiteral(" data-name=\"TotalRowLabel\"");

WriteAttribute("value", Tuple.Create(" value=\"", 790), Tuple.Create("\"", 822)
, Tuple.Create(Tuple.Create("", 798), Tuple.Create<System.Object, System.Int32>(Model.TotalRowLeftLabel
, 798), false)
);

WriteLiteral(" />\r\n");

#line 51 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                    }
                    if (Model.IsChoiceGrid)
                    {

#line default
#line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"lockOnReadOnly choice-grid-answer-type\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" id=\"choiceGridTypeCheckBox\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"ChoiceGridType\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1076), Tuple.Create("\"", 1136)
, Tuple.Create(Tuple.Create("", 1084), Tuple.Create<System.Object, System.Int32>(ColumnType.CheckBox
, 1084), false)
);

WriteLiteral(" />\r\n                        <label");

WriteLiteral(" for=\"choiceGridTypeCheckBox\"");

WriteLiteral(">");

#line 56 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                  Write(Resources.Types.QuestionTypesCheckBox);

#line default
#line hidden
WriteLiteral("</label>\r\n                        <input");

WriteLiteral(" id=\"choiceGridTypeRadio\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"ChoiceGridType\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1340), Tuple.Create("\"", 1403)
, Tuple.Create(Tuple.Create("", 1348), Tuple.Create<System.Object, System.Int32>(ColumnType.RadioButton
, 1348), false)
);

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n                        <label");

WriteLiteral(" for=\"choiceGridTypeRadio\"");

WriteLiteral(">");

#line 57 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                  Write(Resources.Types.QuestionTypesRadioButton);

#line default
#line hidden
WriteLiteral("</label>\r\n                    </div>\r\n");

#line 59 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                    }

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"grid-mode\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"previewMode currentMode\"");

WriteLiteral(">");

#line 62 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                    Write(Resources.Labels.Preview);

#line default
#line hidden
WriteLiteral("</span>\r\n                    <span>&nbsp;|&nbsp;</span>\r\n                    <span");

WriteLiteral(" class=\"variableMode\"");

WriteLiteral(">");

#line 64 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                   Write(Resources.Labels.Variables);

#line default
#line hidden
WriteLiteral("</span>\r\n                </div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"warning-content hidden v-editMessage v-desyncTitle\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

#line 67 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
               Write(Html.Raw(Resources.BlockTexts.TranslationDesync));

#line default
#line hidden
WriteLiteral("\r\n                </div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"ui-grid-container\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" class=\"v-gridLogicEditor v-inlineLogicEditor\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

#line 70 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
               Write(Html.Partial("Logic/_LogicEditor", new SkipLogic()));

#line default
#line hidden
WriteLiteral("\r\n                </div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"add-item-panel\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"ui-img-link-container\"");

WriteLiteral(">\r\n                        <a");

WriteAttribute("title", Tuple.Create(" title=\"", 2499), Tuple.Create("\"", 2536)
, Tuple.Create(Tuple.Create("", 2507), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AddEditRows
, 2507), false)
);

WriteLiteral(" class=\"v-addRowsAndColumn\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n                            <span");

WriteLiteral(" class=\"text v-addRowsAndColumnsText\"");

WriteLiteral(">");

#line 77 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                           Write(Resources.Labels.AddEditRows);

#line default
#line hidden
WriteLiteral("</span>\r\n                        </a>\r\n                        <a");

WriteAttribute("title", Tuple.Create(" title=\"", 2809), Tuple.Create("\"", 2850)
, Tuple.Create(Tuple.Create("", 2817), Tuple.Create<System.Object, System.Int32>(Resources.Labels.RenameVariables
, 2817), false)
);

WriteLiteral(" class=\"grid-rename-variables v-renameVariables hidden\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"fa fa-pencil lockOnReadOnly\"");

WriteLiteral("></span>\r\n                            <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

#line 80 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                   Write(Resources.Labels.RenameVariables);

#line default
#line hidden
WriteLiteral("</span>\r\n                        </a>\r\n                    </div>\r\n                </div>\r\n");

#line 83 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"

                if (Model.IsNetPromoter)
                {

#line default
#line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 87 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                               Write(Resources.Labels.Detractors);

#line default
#line hidden
WriteLiteral("</div>\r\n                        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-setting v-selectChoiceGridChoice\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3491), Tuple.Create("\"", 3516)
, Tuple.Create(Tuple.Create("", 3499), Tuple.Create<System.Object, System.Int32>(Model.Detractors
, 3499), false)
);

WriteLiteral(" data-value=\"");

#line 89 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                                     Write(Model.Detractors);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral(" data-name=\"Detractors\"");

WriteLiteral(" />\r\n                        </div>\r\n                    </div>\r\n");

WriteLiteral("                    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 92 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                               Write(Resources.Labels.Promoters);

#line default
#line hidden
WriteLiteral("</div>\r\n                        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-setting v-selectChoiceGridChoice\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3904), Tuple.Create("\"", 3928)
, Tuple.Create(Tuple.Create("", 3912), Tuple.Create<System.Object, System.Int32>(Model.Promoters
, 3912), false)
);

WriteLiteral(" data-value=\"");

#line 94 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                                    Write(Model.Promoters);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral(" data-name=\"Promoters\"");

WriteLiteral(" />\r\n                        </div>\r\n                    </div>\r\n");

#line 96 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                }
            }
            else
            {

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 100 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                               Write(Resources.Labels.LeftLabel);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" data-name=\"LeftLabel\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

#line 101 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                                                           Write(Model.LeftLabel);

#line default
#line hidden
WriteLiteral("</div>\r\n                </div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 104 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                               Write(Resources.Labels.RightLabel);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" data-name=\"RightLabel\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

#line 105 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                                                            Write(Model.RightLabel);

#line default
#line hidden
WriteLiteral("</div>\r\n                </div>\r\n");

#line 107 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
            }

#line default
#line hidden
WriteLiteral("        </div>\r\n");

WriteLiteral("        ");

#line 109 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
   Write(Html.Partial("Controls/_AdvanceSection"));

#line default
#line hidden
WriteLiteral("\r\n");

#line 110 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
        
            if(Model.IsNetPromoter && Model.Basic.UseS2) 
            {
                Write(Html.Partial("Controls/_NpsFeedbackQuestion", Model));
            }


#line default
#line hidden
WriteLiteral("    </div>\r\n    <div");

WriteLiteral(" class=\"question-main-options\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"inner-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

#line 116 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

#line 118 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
             if (!hide)
            {
                Write(Html.Partial("Controls/_RandomizationOptions", Model.RowRandomization));
                Write(Html.Partial("Controls/_RandomizationOptions", Model.ColumnRandomization));
                Write(Html.Partial("Controls/_QuestionMinMaxSettings", Model.MinMaxSettings));
                if (Model.IsStarRating)
                {

#line default
#line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 124 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                               Write(Resources.Labels.HalfStars);

#line default
#line hidden
WriteLiteral("</div>\r\n                        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

#line 126 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                           Write(Model.SplitStars ? "checked=\"checked\"" : string.Empty);

#line default
#line hidden
WriteLiteral(" name=\"HasHalfStar\" data-name=\"SplitStarIn\" class=\"v-columnTypeSetting\" value=\"2" +
"\" />\r\n                        </div>\r\n                    </div>\r\n");

WriteLiteral("                    <div");

WriteLiteral(" class=\"item-divider\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

#line 130 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                               Write(Resources.Labels.MaxValue);

#line default
#line hidden
WriteLiteral("</div>\r\n                        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-max-value=\"20\"");

WriteLiteral(" maxlength=\"2\"");

WriteLiteral(" data-name=\"MaxValue\"");

WriteLiteral(" class=\"v-columnTypeSetting v-validatePositiveInt\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6294), Tuple.Create("\"", 6317)
, Tuple.Create(Tuple.Create("", 6302), Tuple.Create<System.Object, System.Int32>(Model.MaxValue
, 6302), false)
);

WriteLiteral(" />\r\n                        </div>\r\n                    </div>\r\n");

WriteLiteral("                    <div");

WriteLiteral(" class=\"item-divider\"");

WriteLiteral("></div>\r\n");

#line 134 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                }
            }

#line default
#line hidden
WriteLiteral("            ");

#line 136 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    if (questionnaireEditor) {\r\n        questionnaireEditor.resources.CellHideI" +
"f = \"");

#line 142 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                   Write(Resources.Labels.CellHideIf);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.ColumnHideIf = \"");

#line 143 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                  Write(Resources.InlineTexts.ColumnHideIf);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.EditCellLogic = \"");

#line 144 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                  Write(Resources.Labels.EditCellLogic);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.EditColumn = \"");

#line 145 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                             Write(Resources.Labels.EditColumn);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.EditColumnLogic = \"");

#line 146 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                    Write(Resources.Labels.EditColumnLogic);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.DeleteRow = \"");

#line 147 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                          Write(Resources.Labels.DeleteRow);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.DeleteColumn = \"");

#line 148 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                               Write(Resources.Labels.DeleteColumn);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.GridColumnPrefix = \"");

#line 149 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                 Write(Resources.Labels.GridColumnPrefix);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.GridRowPrefix = \"");

#line 150 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                             Write(Resources.Labels.GridRowPrefix);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.GridChoicePrefix = \"");

#line 151 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                Write(Resources.Labels.GridChoicePrefix);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.DuplicateVariableNames = \"");

#line 152 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                           Write(Resources.ErrorMessages.DuplicateVariableNames);

#line default
#line hidden
WriteLiteral("\";\r\n        questionnaireEditor.resources.EmptyVariableNames = \"");

#line 153 "D:\Projects\Acuity\DEV\DialerApi\Dialer_DEV\Dialer\S2\Areas\Survey\Views\Questionnaire\Editors\_GridEditor.cshtml"
                                                                      Write(Resources.ErrorMessages.EmptyVariableNames);

#line default
#line hidden
WriteLiteral("\";\r\n    }\r\n</script>");
        }
    }
}
