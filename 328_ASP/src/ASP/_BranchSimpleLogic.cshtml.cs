namespace ASP
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.Routing;
    using System.Web.WebPages;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API;
    using A4Survey.Helpers;
    
    public partial class _Page_Areas_Survey_Views_Questionnaire_Logic__BranchSimpleLogic_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.BranchSimpleLogicModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Logic__BranchSimpleLogic_cshtml()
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
            
            
            #line 2 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
  
    var startConditionId = Model.Logic != null && Model.Logic.SkipLogicSyntaxType != SkipLogicSyntaxType.TreeNode && Model.Logic.SkipLogicConditions.Count() > 0 ? Model.Logic.SkipLogicConditions.Max(x => x.Id) + 1 : 1;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"v-logicEditor v-branchSimpleLogic\"");

WriteLiteral(">\r\n");


            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
     if (!Model.IsSingleVariable) {
        

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"mutli-variable-container\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"select-variable\"");

WriteLiteral(">");


             Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <select");

WriteLiteral(" class=\"v-simpleLogicVariable\"");

WriteLiteral(" style=\"min-width: 100px;\"");

WriteLiteral(">\r\n");


            
            #line 11 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                 foreach (var variable in Model.Question.Variables) {

            
            #line default
            #line hidden
WriteLiteral("                    <option");

WriteAttribute("id", Tuple.Create(" id=\"", 774), Tuple.Create("\"", 801)
            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
, Tuple.Create(Tuple.Create("", 779), Tuple.Create("variable", 779), true)
, Tuple.Create(Tuple.Create("", 787), Tuple.Create<System.Object, System.Int32>(variable.Id
            
            #line default
            #line hidden
, 787), false)
);

WriteLiteral(">");


                   Write(variable.Name);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");


            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                   
                }

            
            #line default
            #line hidden
WriteLiteral("            </select>\r\n        </div>\r\n");


            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
        
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

    var i = 1;
    var className = Model.IsSingleVariable ? string.Empty: "hidden";

WriteLiteral("\r\n\r\n");


            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
     foreach (var variable in Model.Question.Variables) {
        if (variable.ChoiceList != null && variable.VariableTypeEnum != VariableType.DropDown) {
			foreach (var choice in variable.ChoiceList.Choices.OrderBy(x => x.Position)) {
                var logic = Model.Logic.GetSimpleLogicChoiceCondition(OperatorType.Equals, variable.Id, choice.Value);
                var choiceExp = choice.GetText(Model.Language) ?? string.Empty;

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteAttribute("id", Tuple.Create(" id=\"", 1683), Tuple.Create("\"", 1756)
            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
, Tuple.Create(Tuple.Create("", 1688), Tuple.Create("LogicRow", 1688), true)
, Tuple.Create(Tuple.Create("", 1696), Tuple.Create<System.Object, System.Int32>(logic == null ? startConditionId++:logic.Id
            
            #line default
            #line hidden
, 1696), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 1757), Tuple.Create("\"", 1789)
            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
       , Tuple.Create(Tuple.Create("", 1765), Tuple.Create<System.Object, System.Int32>(className
            
            #line default
            #line hidden
, 1765), false), Tuple.Create(Tuple.Create(" ", 1778), Tuple.Create("v-logicRow", 1779), true)
);

WriteLiteral(" data-varId=\"");


                                              Write(variable.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"hidden v-itemIndex\"");

WriteLiteral(">");


                                                                     Write(i++);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-logicVariableId\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1957), Tuple.Create("\"", 1977)
, Tuple.Create(Tuple.Create("", 1965), Tuple.Create<System.Object, System.Int32>(variable.Id
, 1965), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-logicVariable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2047), Tuple.Create("\"", 2069)
, Tuple.Create(Tuple.Create("", 2055), Tuple.Create<System.Object, System.Int32>(variable.Name
, 2055), false)
);

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-logicOperator\"");

WriteLiteral(" value=\"Equals\"");

WriteLiteral(" />                         \r\n                        \r\n");


                    
                    #line 31 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                     if (string.IsNullOrEmpty(choice.Value)) {

            
            #line default
            #line hidden

                    Write(Html.Raw(choiceExp.Replace("<br>", "")));

                    
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                    } else {
                      
            
            #line default
            #line hidden
WriteLiteral("                        <div");

WriteLiteral(" class=\"choice-option v-choiceCondition\"");

WriteLiteral(">\r\n                            <input");

WriteAttribute("id", Tuple.Create(" id=\"", 2539), Tuple.Create("\"", 2562)
, Tuple.Create(Tuple.Create("", 2544), Tuple.Create("choice_", 2544), true)
            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
         , Tuple.Create(Tuple.Create("", 2551), Tuple.Create<System.Object, System.Int32>(startConditionId
            
            #line default
            #line hidden
, 2551), false)
);

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"v-logicValue\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2600), Tuple.Create("\"", 2621)
            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                                                                     , Tuple.Create(Tuple.Create("", 2608), Tuple.Create<System.Object, System.Int32>(choice.Value
            
            #line default
            #line hidden
, 2608), false)
);

WriteLiteral("            \r\n                                ");


                                Write(logic != null ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral("  />\r\n                            <span>\r\n                                <label");

WriteAttribute("for", Tuple.Create(" for=\"", 2813), Tuple.Create("\"", 2837)
, Tuple.Create(Tuple.Create("", 2819), Tuple.Create("choice_", 2819), true)
            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
  , Tuple.Create(Tuple.Create("", 2826), Tuple.Create<System.Object, System.Int32>(startConditionId
            
            #line default
            #line hidden
, 2826), false)
);

WriteLiteral(">");


                                                                                  Write(Html.Raw(choiceExp.Replace("<br>", "")));

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                            </span>\r\n                        </div>\r\n");


            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n");


            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
			}
        } else {
            var condition = Model.Logic.GetSimpleLogicCondition(variable.Id);

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteAttribute("id", Tuple.Create(" id=\"", 3245), Tuple.Create("\"", 3306)
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
, Tuple.Create(Tuple.Create("", 3250), Tuple.Create("LogicRow", 3250), true)
, Tuple.Create(Tuple.Create("", 3258), Tuple.Create<System.Object, System.Int32>(condition == null ? startConditionId++:condition.Id
            
            #line default
            #line hidden
, 3258), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 3307), Tuple.Create("\"", 3339)
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
       , Tuple.Create(Tuple.Create("", 3315), Tuple.Create<System.Object, System.Int32>(className
            
            #line default
            #line hidden
, 3315), false), Tuple.Create(Tuple.Create(" ", 3328), Tuple.Create("v-logicRow", 3329), true)
);

WriteLiteral(" data-varId=\"");


                                              Write(variable.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-itemIndex\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3425), Tuple.Create("\"", 3441)
, Tuple.Create(Tuple.Create("", 3433), Tuple.Create<System.Object, System.Int32>(i++
, 3433), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-logicVariableId\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3509), Tuple.Create("\"", 3529)
, Tuple.Create(Tuple.Create("", 3517), Tuple.Create<System.Object, System.Int32>(variable.Id
, 3517), false)
);

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-logicVariable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3595), Tuple.Create("\"", 3617)
, Tuple.Create(Tuple.Create("", 3603), Tuple.Create<System.Object, System.Int32>(variable.Name
, 3603), false)
);

WriteLiteral(" />                \r\n                \r\n                <div");

WriteLiteral(" class=\"v-valueCondition\"");

WriteLiteral(">\r\n");


             
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
                   var conditionOperator = condition != null ? condition.Operator:OperatorType.Equals;
					var conditionValue = condition != null ? condition.Value:string.Empty;
                    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    <span>");


                     Write(Resources.Labels.AnswerIs);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                        \r\n                    <select");

WriteLiteral(" class=\"v-logicOperator\"");

WriteLiteral(">\r\n                        <option");

WriteLiteral(" value=\"Equals\"");

WriteLiteral("  ");


                                       Write(conditionOperator == OperatorType.Equals ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                            Write(Resources.Types.ExpressionEquals);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"DifferentThan\"");

WriteLiteral(" ");


                                                 Write(conditionOperator == OperatorType.DifferentThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                                    Write(Resources.Types.ExpressionDifferentThan);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"LessThan\"");

WriteLiteral(" ");


                                             Write(conditionOperator == OperatorType.LessThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                              Write(Resources.Types.ExpressionLessThan);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"MoreThan\"");

WriteLiteral(" ");


                                             Write(conditionOperator == OperatorType.MoreThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                              Write(Resources.Types.ExpressionMoreThan);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"LessThanOrEqual\"");

WriteLiteral(" ");


                                                    Write(conditionOperator == OperatorType.LessThanOrEqual ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                                  Write(Resources.Types.ExpressionLessThanOrEqual);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"MoreThanOrEqual\"");

WriteLiteral(" ");


                                                    Write(conditionOperator == OperatorType.MoreThanOrEqual ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                                  Write(Resources.Types.ExpressionMoreThanOrEqual);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"Contains\"");

WriteLiteral(" ");


                                             Write(conditionOperator == OperatorType.Contains ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                              Write(Resources.Types.ExpressionContains);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"DoesNotContain\"");

WriteLiteral(" ");


                                                    Write(conditionOperator == OperatorType.DoesNotContain ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                                                   Write(Resources.Types.ExpressionDoesNotContain);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"Empty\"");

WriteLiteral(" ");


                                              Write(conditionOperator == OperatorType.Empty ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                Write(Resources.Types.ExpressionEmpty);

            
            #line default
            #line hidden
WriteLiteral("</option>     \r\n                        <option");

WriteLiteral(" value=\"NotEmpty\"");

WriteLiteral(" ");


                                                 Write(conditionOperator == OperatorType.NotEmpty ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");


                                                                                                                                   Write(Resources.Types.ExpressionNotEmpty);

            
            #line default
            #line hidden
WriteLiteral("</option>            \r\n                    </select>\r\n        \r\n                    <input");

WriteAttribute("id", Tuple.Create(" id=\"", 6068), Tuple.Create("\"", 6096)
, Tuple.Create(Tuple.Create("", 6073), Tuple.Create("variable_", 6073), true)
, Tuple.Create(Tuple.Create("", 6082), Tuple.Create<System.Object, System.Int32>(variable.Id
, 6082), false)
);

WriteLiteral(" type=\"text\"");

WriteAttribute("value", Tuple.Create(" value=\"", 6109), Tuple.Create("\"", 6123)
, Tuple.Create(Tuple.Create("", 6117), Tuple.Create<System.Object, System.Int32>(conditionValue
, 6117), false)
);

WriteAttribute("class", Tuple.Create("\r\n                        class=\"", 6124), Tuple.Create("\"", 6276)
, Tuple.Create(Tuple.Create("", 6157), Tuple.Create("v-logicValue", 6157), true)
, Tuple.Create(Tuple.Create(" ", 6169), Tuple.Create<System.Object, System.Int32>((conditionOperator == OperatorType.Empty || conditionOperator == OperatorType.NotEmpty) ? "hidden":string.Empty
, 6170), false), Tuple.Create(Tuple.Create(" ", 6275), Tuple.Create("", 6275), true)
);

WriteLiteral("  />\r\n                </div>\r\n            </div>\r\n");


            
            #line 77 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
        }
    }

            
            #line default
            #line hidden
WriteLiteral("</div>");


        }
    }
}
namespace ASP
{
    #line hidden
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
    using TelvoTia.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
    
    #line default
    #line hidden
    using Evsano.API.Entities;
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    using Evsano.API;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\_Logic\_BranchSimpleLogic.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using Questionnaire = Evsano.API.Entities.IQuestionnaire;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/_Logic/_BranchSimpleLogic.cshtml")]
    public partial class _Page_Areas_Survey_Views_Questionnaire_Logic__BranchSimpleLogic_cshtml : System.Web.Mvc.WebViewPage<BranchSimpleLogicModel>
    {
    }
}
#pragma warning restore 1591
