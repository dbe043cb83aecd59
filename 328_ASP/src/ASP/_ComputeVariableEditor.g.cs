namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    using System.Web.Optimization;
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
    
    #line default
    #line hidden
    
    public class _Page_Areas_Survey_Views_Questionnaire_Logic__ComputeVariableEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Survey.Models.ComputeVariableActionModel> {
        
        #line hidden
        
        public _Page_Areas_Survey_Views_Questionnaire_Logic__ComputeVariableEditor_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
  
    var action = Model;
    
    #line default
    #line hidden
WriteLiteral("<div");

WriteLiteral(" class=\"section v-requiredField\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                         Write(Resources.Labels.Variable);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">        \r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"VariableName\"");

WriteLiteral(" data-name=\"CalculatedVariableName\"");

WriteLiteral(" class=\"v-actionProperty v-variable\"");

WriteAttribute("value", Tuple.Create(" value=\"", 350), Tuple.Create("\"", 377)
            
            #line 17 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create("", 358), Tuple.Create<System.Object, System.Int32>(action.VariableName
            
            #line default
            #line hidden
, 358), false)
);

WriteLiteral(" />  \r\n    </div>\r\n</div>\r\n\r\n<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"InitialCalculatedVariableName\"");

WriteLiteral(" class=\"phantom-element v-actionProperty v-calculatedVariableOriginalName\""
);

WriteAttribute("value", Tuple.Create(" value=\"", 541), Tuple.Create("\"", 568)
            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create("", 549), Tuple.Create<System.Object, System.Int32>(action.VariableName
            
            #line default
            #line hidden
, 549), false)
);

WriteLiteral(" />\r\n\r\n<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                Write(Resources.Labels.ValueType);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n    <div");

WriteLiteral(" data-name=\"ValueType\"");

WriteLiteral("  class=\"field v-actionProperty v-variableValueType\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"cvFormulaChoice\"");

WriteLiteral(" name=\"cv-valueType\"");

WriteLiteral(" data-displayText=\"");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                                                     Write(Resources.Labels.Formula);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("value", Tuple.Create(" \r\n            value=\"", 857), Tuple.Create("\"", 911)
            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create("", 879), Tuple.Create<System.Object, System.Int32>(QuestionActionValueType.Formula
            
            #line default
            #line hidden
, 879), false)
);

WriteLiteral(" ");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
Write(action.ValueType == QuestionActionValueType.Formula ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"cvFormulaChoice\"");

WriteLiteral(">");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                                                     Write(Resources.Labels.Formula);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\r\n        <input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" id=\"cvValueChoice\"");

WriteLiteral(" name=\"cv-valueType\"");

WriteLiteral(" data-displayText=\"");

            
            #line 27 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                                                    Write(Resources.Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("value", Tuple.Create(" \r\n            value=\"", 1183), Tuple.Create("\"", 1238)
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1205), Tuple.Create<System.Object, System.Int32>(QuestionActionValueType.Absolute
            
            #line default
            #line hidden
, 1205), false)
);

WriteLiteral(" ");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
Write(action.ValueType == QuestionActionValueType.Absolute ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" /><label");

WriteLiteral(" for=\"cvValueChoice\"");

WriteLiteral(">");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                                                    Write(Resources.Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 1422), Tuple.Create("\"", 1560)
, Tuple.Create(Tuple.Create("", 1430), Tuple.Create("section", 1430), true)
, Tuple.Create(Tuple.Create(" ", 1437), Tuple.Create("v-requiredField", 1438), true)
, Tuple.Create(Tuple.Create(" ", 1453), Tuple.Create("v-variableValueTypeSection", 1454), true)
            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 1480), Tuple.Create<System.Object, System.Int32>((!action.ValueType.Equals(QuestionActionValueType.Formula))? "hidden" : string.Empty
            
            #line default
            #line hidden
, 1481), false)
);

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                  Write(Resources.Labels.Formula);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"Value\"");

WriteLiteral(" aria-multiline=\"true\"");

WriteLiteral("  class=\"v-actionProperty v-variableValue\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1767), Tuple.Create("\"", 1787)
            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1775), Tuple.Create<System.Object, System.Int32>(action.Value
            
            #line default
            #line hidden
, 1775), false)
);

WriteLiteral(" /> \r\n    </div>\r\n</div>\r\n\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 1820), Tuple.Create("\"", 1959)
, Tuple.Create(Tuple.Create("", 1828), Tuple.Create("section", 1828), true)
, Tuple.Create(Tuple.Create(" ", 1835), Tuple.Create("v-requiredField", 1836), true)
, Tuple.Create(Tuple.Create(" ", 1851), Tuple.Create("v-variableValueTypeSection", 1852), true)
            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 1878), Tuple.Create<System.Object, System.Int32>((!action.ValueType.Equals(QuestionActionValueType.Absolute))? "hidden" : string.Empty
            
            #line default
            #line hidden
, 1879), false)
);

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"title v-fieldName\"");

WriteLiteral(">");

            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                  Write(Resources.Labels.Value);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" data-name=\"Value\"");

WriteLiteral(" class=\"v-actionProperty v-variableValue v-variablePiping editable\"");

WriteLiteral(">");

            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\Logic\_ComputeVariableEditor.cshtml"
                                                                                                                            Write(Html.Raw(action.Value));

            
            #line default
            #line hidden
WriteLiteral("</div>  \r\n    </div>\r\n</div>");

        }
    }
}
