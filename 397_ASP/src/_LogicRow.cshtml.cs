namespace ASP {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Resources;
    using A4Survey.Models;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/Logic/_LogicRow.cshtml")]
    public class _Page_Views_Shared_Logic__LogicRow_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.SkipLogicRowModel> {
        public _Page_Views_Shared_Logic__LogicRow_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 2 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
  
    ISkipLogicCondition skipLogicCondition = Model.LogicCondition;
    var skipLogicId = skipLogicCondition.Id;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 8 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
 if (Model.ShowMultipleHeaders)
{

            
            #line default
            #line hidden
WriteLiteral("    <tr id=\"LogicRow");

            
            #line 10 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"skipRow");

            
            #line 10 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral(" v-logicRow v-questionEditableItem\" data-choice-list-id=\"");

            
            #line 10 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
Write(Model.ChoiceListId);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n        <td>\r\n            <div class=\"d-flex-survey-data\">\r\n                <div><spa" +
"n class=\"v-itemIndex\">");

            
            #line 13 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                   Write(Model.RowIndex);

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n                <div class=\"d-grid\">\r\n                    <div class=" +
"\"d-flex-variable-col\">\r\n                        <label>");

            
            #line 15 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                          Write(Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        <input id=\"LogicVariable");

            
            #line 16 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                              Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral("\" type=\"text\" class=\"v-logicVariable variable-input\"");

WriteAttribute("value", Tuple.Create(" value=\"", 747), Tuple.Create("\"", 779)
            
            #line 16 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 755), Tuple.Create<System.Object, System.Int32>(Model.LogicVariableName
            
            #line default
            #line hidden
, 755), false)
);

WriteLiteral(" />\r\n                        <input type=\"hidden\" class=\"v-logicVariableId\"");

WriteAttribute("value", Tuple.Create(" value=\"", 855), Tuple.Create("\"", 885)
            
            #line 17 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 863), Tuple.Create<System.Object, System.Int32>(Model.LogicVariableId
            
            #line default
            #line hidden
, 863), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                    <div class=\"d-flex-operator-co" +
"l\">\r\n                        <label>");

            
            #line 19 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                          Write(Labels.Operator);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        <select class=\"v-logicOperator value-operator\">\r" +
"\n                            <option value=\"Equals\" ");

            
            #line 21 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                Write(skipLogicCondition.Operator == OperatorType.Equals ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" class=\"basicOperator\">\r\n                                ");

            
            #line 22 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionEquals);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"DifferentThan\" ");

            
            #line 24 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                        Write(skipLogicCondition.Operator == OperatorType.DifferentThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" class=\"basicOperator\">\r\n                                ");

            
            #line 25 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionDifferentThan);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"LessThan\" ");

            
            #line 27 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                   Write(skipLogicCondition.Operator == OperatorType.LessThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 28 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionLessThan);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"MoreThan\" ");

            
            #line 30 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                   Write(skipLogicCondition.Operator == OperatorType.MoreThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 31 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionMoreThan);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"LessThanOrEqual\" ");

            
            #line 33 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                        Write(skipLogicCondition.Operator == OperatorType.LessThanOrEqual ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 34 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionLessThanOrEqual);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"MoreThanOrEqual\" ");

            
            #line 36 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                        Write(skipLogicCondition.Operator == OperatorType.MoreThanOrEqual ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 37 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionMoreThanOrEqual);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"Contains\" ");

            
            #line 39 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                   Write(skipLogicCondition.Operator == OperatorType.Contains ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 40 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionContains);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"DoesNotContain\" ");

            
            #line 42 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                        Write(skipLogicCondition.Operator == OperatorType.DoesNotContain ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 43 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionDoesNotContain);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"Empty\" ");

            
            #line 45 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                Write(skipLogicCondition.Operator == OperatorType.Empty ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 46 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionEmpty);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n                            <option va" +
"lue=\"NotEmpty\" ");

            
            #line 48 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                   Write(skipLogicCondition.Operator == OperatorType.NotEmpty ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                ");

            
            #line 49 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                           Write(Types.ExpressionNotEmpty);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </option>\r\n\r\n");

            
            #line 51 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                             if (Model.ShowExtendedOperators)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <option value=\"In\" ");

            
            #line 53 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                              Write(skipLogicCondition.Operator == OperatorType.In ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                    ");

            
            #line 54 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                               Write(Types.ExpressionIn);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </option>\r\n                                <opti" +
"on value=\"NotIn\" ");

            
            #line 56 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                                 Write(skipLogicCondition.Operator == OperatorType.NotIn ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                                    ");

            
            #line 57 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                               Write(Types.ExpressionNotIn);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </option>\r\n");

            
            #line 59 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </select>\r\n                    </div>\r\n                " +
"    <div class=\"d-flex-variable-col logic-value-wrapper\">\r\n                        <l" +
"abel>");

            
            #line 62 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                          Write(Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                        <input id=\"LogicValue");

            
            #line 63 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                         Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral("\" type=\"text\" class=\"v-logicValue value-input\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4658), Tuple.Create("\"", 4683)
            
            #line 63 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 4666), Tuple.Create<System.Object, System.Int32>(Model.LogicValue
            
            #line default
            #line hidden
, 4666), false)
);

WriteAttribute("style", Tuple.Create(" style=\"", 4684), Tuple.Create("\"", 4711)
            
            #line 63 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 4692), Tuple.Create<System.Object, System.Int32>(Model.ValueDisplay
            
            #line default
            #line hidden
, 4692), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                    <div class=\"remove-icon-surve" +
"y-data\">\r\n                        ");

            
            #line 65 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                   Write(IconsHelpers.RenderIcon(Html, "times", "h-deleteRow h-deleteLogicRow", Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n     " +
"   </td>\r\n    </tr>\r\n");

            
            #line 71 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
    return;
}

            
            #line default
            #line hidden
WriteLiteral("    <tr id=\"LogicRow");

            
            #line 73 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"skipRow");

            
            #line 73 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral(" v-logicRow v-questionEditableItem\" data-choice-list-id=\"");

            
            #line 73 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
Write(Model.ChoiceListId);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n        <td>\r\n            <span class=\"v-itemIndex\">");

            
            #line 75 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                              Write(Model.RowIndex);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </td>\r\n        <td>\r\n            <input id=\"LogicVariable");

            
            #line 78 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                          Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral("\" type=\"text\" class=\"v-logicVariable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5331), Tuple.Create("\"", 5363)
            
            #line 78 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 5339), Tuple.Create<System.Object, System.Int32>(Model.LogicVariableName
            
            #line default
            #line hidden
, 5339), false)
);

WriteLiteral(" />\r\n            <input type=\"hidden\" class=\"v-logicVariableId\"");

WriteAttribute("value", Tuple.Create(" value=\"", 5427), Tuple.Create("\"", 5457)
            
            #line 79 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 5435), Tuple.Create<System.Object, System.Int32>(Model.LogicVariableId
            
            #line default
            #line hidden
, 5435), false)
);

WriteLiteral(" />\r\n        </td>\r\n        <td>\r\n            <select class=\"v-logicOperator\">" +
"\r\n                <option value=\"Equals\" ");

            
            #line 82 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                    Write(skipLogicCondition.Operator == OperatorType.Equals ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" class=\"basicOperator\">\r\n                    ");

            
            #line 83 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionEquals);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"DifferentThan\" ");

            
            #line 85 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                            Write(skipLogicCondition.Operator == OperatorType.DifferentThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" class=\"basicOperator\">\r\n                    ");

            
            #line 86 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionDifferentThan);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"LessThan\" ");

            
            #line 88 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                       Write(skipLogicCondition.Operator == OperatorType.LessThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 89 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionLessThan);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"MoreThan\" ");

            
            #line 91 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                       Write(skipLogicCondition.Operator == OperatorType.MoreThan ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 92 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionMoreThan);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"LessThanOrEqual\" ");

            
            #line 94 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                            Write(skipLogicCondition.Operator == OperatorType.LessThanOrEqual ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 95 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionLessThanOrEqual);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"MoreThanOrEqual\" ");

            
            #line 97 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                            Write(skipLogicCondition.Operator == OperatorType.MoreThanOrEqual ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 98 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionMoreThanOrEqual);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"Contains\" ");

            
            #line 100 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                       Write(skipLogicCondition.Operator == OperatorType.Contains ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 101 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionContains);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"DoesNotContain\" ");

            
            #line 103 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                            Write(skipLogicCondition.Operator == OperatorType.DoesNotContain ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 104 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionDoesNotContain);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"Empty\" ");

            
            #line 106 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                    Write(skipLogicCondition.Operator == OperatorType.Empty ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 107 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionEmpty);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n                <option value=\"NotEmpty\" ");

            
            #line 110 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                       Write(skipLogicCondition.Operator == OperatorType.NotEmpty ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                    ");

            
            #line 111 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
               Write(Types.ExpressionNotEmpty);

            
            #line default
            #line hidden
WriteLiteral("\r\n                </option>\r\n\r\n");

            
            #line 113 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                 if (Model.ShowExtendedOperators)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <option value=\"In\" ");

            
            #line 115 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                  Write(skipLogicCondition.Operator == OperatorType.In ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                        ");

            
            #line 116 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                   Write(Types.ExpressionIn);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </option>\r\n                    <option value=\"NotIn\" ");

            
            #line 118 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                                     Write(skipLogicCondition.Operator == OperatorType.NotIn ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">\r\n                        ");

            
            #line 119 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                   Write(Types.ExpressionNotIn);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </option>\r\n");

            
            #line 121 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n            </select>\r\n        </td>\r\n        <td>\r\n            <input id=\"Lo" +
"gicValue");

            
            #line 124 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
                              Write(skipLogicId);

            
            #line default
            #line hidden
WriteLiteral("\" type=\"text\" class=\"v-logicValue\"");

WriteAttribute("value", Tuple.Create(" value=\"", 8436), Tuple.Create("\"", 8461)
            
            #line 124 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 8444), Tuple.Create<System.Object, System.Int32>(Model.LogicValue
            
            #line default
            #line hidden
, 8444), false)
);

WriteAttribute("style", Tuple.Create(" style=\"", 8462), Tuple.Create("\"", 8489)
            
            #line 124 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
, Tuple.Create(Tuple.Create("", 8470), Tuple.Create<System.Object, System.Int32>(Model.ValueDisplay
            
            #line default
            #line hidden
, 8470), false)
);

WriteLiteral(" />\r\n        </td>\r\n        <td>\r\n            ");

            
            #line 126 "..\..\Views\Shared\Logic\_LogicRow.cshtml"
            Write(IconsHelpers.RenderIcon(Html, "times", "h-deleteRow h-deleteLogicRow", Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </td>\r\n    </tr>\r\n");

        }
    }
}
#pragma warning restore 1591
