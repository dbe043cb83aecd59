/*
 * Renders the HTML editor for a criterion expression model: a hidden VariablesOnly field, a
 * condition-type dropdown, a custom-condition textbox, a table of condition rows and an add link.
 * Execute counts the conditions once and uses that count both to decide which panels start visible
 * and to decide how many rows to emit. VariablesOnly decides whether operator and value columns
 * appear in the header, in each data row and in the hidden template row, so all three keep the
 * same column count. The v- and h- prefixed class names and data-name attributes are emitted as
 * markers that nothing in this code reads back. A second class, in its own namespace, has a static
 * method that returns a new instance of the view.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.WebPages.Html;
using Evsano;
using A4Survey.Helpers;
using Evsano.API.Services;
using Evsano.API.Interfaces;
using Evsano.API.Enums;
using A4Survey.Areas.Survey.Models;


#line 1 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using A4Survey.Helpers;

#line default
#line hidden
using ASP;

#line 2 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using ASP;

#line default
#line hidden
#line 3 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using Evsano.Resources;

#line default
#line hidden
#line 4 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using System;

#line default
#line hidden
#line 5 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"

#line default
#line hidden
#line 6 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using System.Linq;

#line default
#line hidden
#line 7 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"

#line default
#line hidden
#line 8 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using System.Web;

#line default
#line hidden
#line 9 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
using System.Web.Mvc;

#line default
#line hidden

namespace ASP
{
    #line hidden
    /// <summary>
    /// Strongly typed view over CriterionExpressionModel, so Model and the lambda-based Html
    /// helpers below are bound to that model type.
    /// </summary>
    public class _Page_Areas_Survey_Views_Quotas_EditorTemplates_CriterionExpressionEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.CriterionExpressionModel>
    {
        public _Page_Areas_Survey_Views_Quotas_EditorTemplates_CriterionExpressionEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax; if that object is of
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole editor in one pass, in document order. Literal markup goes out
        /// unchanged, while values passed to Write are HTML-encoded unless they are already HTML
        /// strings.
        /// </summary>
        public override void Execute()
        {

#line 11 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 12 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
  
    // Defaults to zero so that a null model, expression or condition list gives an editor with no
    // rows and with the count-dependent sections hidden.
    int conditionsCount = 0;
    // Short-circuit order matters here: each member is read only after its parent has been found
    // non-null.
    if(Model != null && Model.Expression != null && Model.Expression.Conditions != null){
        conditionsCount = Model.Expression.Conditions.Count();
    }

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"criterion-expression-editor v-criterionExpressionEditor\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

#line 19 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
// Posts VariablesOnly back with the form, so the flag that shapes these columns survives a round
// trip.
Write(Html.HiddenFor(x => x.VariablesOnly));

#line default
#line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"criterion-expression-editor-title\"");

WriteLiteral(">");

#line 20 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                Write(Resources.Labels.Expression);

#line default
#line hidden
WriteLiteral(":</div>\r\n    <div");

WriteLiteral(" class=\"condition-type-panel v-conditionTypePanel ui-control-container\"");

// The condition-type panel is shown only when there are at least two conditions. For example, a
// count of 2 gives display:block, while a count of 1 or 0 gives display:none.
WriteAttribute("style", Tuple.Create(" style=\"", 610), Tuple.Create("\"", 667)
#line 21 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 618), Tuple.Create("display:", 618), true)
, 
Tuple.Create(Tuple.Create("", 626), Tuple.Create<System.Object, System.Int32>(conditionsCount > 1 ? "block" : "none"
#line 21 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                             , 626), false)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 22 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
   // The second argument is a one-element ConditionType array whose single entry is the enum's
   // default value; the extra class h-conditionType is added to the select.
   Write(Html.EnumDropDownListCustomFor(x => x.Expression.ConditionType, new ConditionType[1], new {@class = "h-conditionType"}));

#line default
#line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"custom-condition-panel v-customConditionPanel ui-control-container\"");

// This reads Model.Expression directly, without the null checks used for the count. The panel is
// visible only when the condition type is Custom.
WriteAttribute("style", Tuple.Create(" style=\"", 907), Tuple.Create("\"", 999)
#line 23 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 915), Tuple.Create("display:", 915), true)
, 
Tuple.Create(Tuple.Create("", 923), Tuple.Create<System.Object, System.Int32>(Model.Expression.ConditionType == ConditionType.Custom ? "block" : "none"
#line 23 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                                                                             , 923), false)
);

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 24 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
   // Binds the custom condition text to Expression.CustomCondition and tags the input with
   // v-customCondition.
   Write(Html.TextBoxFor(x => x.Expression.CustomCondition, new {@class = "v-customCondition"}));

#line default
#line hidden
WriteLiteral("&nbsp;\r\n            <span");

WriteLiteral(" class=\"editorComments\"");

WriteLiteral(">");

#line 25 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                              // Two resource strings are written side by side
                                                                              // inside the comment span, separated by three
                                                                              // non-breaking spaces.
                                                                              Write(Resources.InlineTexts.CustomCondGrp);

#line default
#line hidden
WriteLiteral("&nbsp;&nbsp;&nbsp;");

#line 25 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                                                                         Write(Resources.InlineTexts.CustomConditionExample);

#line default
#line hidden
WriteLiteral("</span>\r\n    </div>\r\n    <table");

WriteLiteral(" class=\"conditions-table v-conditionsTable\"");

// The data-name value names the model path of the condition list as a plain attribute; the server
// code here does not use it.
WriteLiteral(" data-name=\"CriterionExpression.Expression.Conditions\"");

// The table is shown as soon as there is one condition (count greater than zero), which is a lower
// threshold than the condition-type panel uses.
WriteAttribute("style", Tuple.Create(" style=\"", 1378), Tuple.Create("\"", 1435)
#line 27 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1386), Tuple.Create("display:", 1386), true)
, 
Tuple.Create(Tuple.Create("", 1394), Tuple.Create<System.Object, System.Int32>(conditionsCount > 0 ? "block" : "none"
#line 27 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                                                    , 1394), false)
);

WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n                <th></th>\r\n                <th>");

#line 31 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
               Write(Resources.Labels.Variable);

#line default
#line hidden
WriteLiteral("</th>\r\n");

#line 32 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 33 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
             // The header gains the Operator and Value columns only when VariablesOnly is false.
             // The same test guards the cells in each data row and in the template row, so header
             // and body columns line up.
             if(!Model.VariablesOnly){

#line default
#line hidden
WriteLiteral("                    <th>");

#line 34 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                   Write(Resources.Labels.Operator);

#line default
#line hidden
WriteLiteral("</th>\r\n");

WriteLiteral("                    <th>");

#line 35 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                   Write(Resources.Labels.Value);

#line default
#line hidden
WriteLiteral("</th>\r\n");

#line 36 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
            }

#line default
#line hidden
WriteLiteral("                <th></th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n");

#line 41 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 42 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
             // Emits one row per condition, indexing Conditions by position. The list type must
             // therefore support an indexer, and the count taken above must match its length.
             for (int i = 0; i < conditionsCount; i++)
            {

#line default
#line hidden
WriteLiteral("                <tr");

WriteLiteral(" class=\"v-conditionRow\"");

WriteLiteral(">\r\n                    <td");

WriteLiteral(" class=\"v-index\"");

WriteLiteral(">");

#line 44 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                    // Shows the condition's own Index property as text, which is
                                    // separate from the loop position i.
                                    Write(Model.Expression.Conditions[i].Index);

#line default
#line hidden
WriteLiteral("</td>\r\n                    <td>");

#line 45 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                    // Because the expression contains Conditions[i], MVC produces names such as
                    // Expression.Conditions[0].VariableName, which lets the default model binder
                    // rebuild the list on post. In the anonymous object, data_name becomes the
                    // attribute data-name, and value is also set explicitly from the same
                    // property.
                    Write(Html.TextBoxFor(x => x.Expression.Conditions[i].VariableName, new {
                            @class = "h-conditionVariable",
                            data_name = "VariableName",
                            value = Model.Expression.Conditions[i].VariableName
                        }));

#line default
#line hidden
WriteLiteral("</td>\r\n");

#line 50 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                    
                    
                    #line default
                    #line hidden
                    
                    #line 51 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                     // Operator and value cells are left out of each row when VariablesOnly is
                     // true, which matches the header above.
                     if(!Model.VariablesOnly){

#line default
#line hidden
WriteLiteral("                        <td>");

#line 52 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                       // The operator dropdown is bound per row through the indexed expression, so
                       // each select posts under its own indexed name.
                       Write(Html.EnumDropDownListCustomFor(x => x.Expression.Conditions[i].Operator,  new {
                                @class = "v-conditionOperator",
                                data_name = "Operator"
                            }));

#line default
#line hidden
WriteLiteral("</td>\r\n");

WriteLiteral("                        <td>\r\n");

WriteLiteral("                            ");

#line 57 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                       // The posted value lives in this hidden field, and the visible text box
                       // next to it has no name attribute, so only the hidden field is submitted.
                       Write(Html.HiddenFor(x => x.Expression.Conditions[i].Value, new {
                                @class = "v-conditionValue",
                                data_name = "Value"
                            }));

#line default
#line hidden
WriteLiteral("\r\n                            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-conditionValueAutocomplete\"");

// The same value is written twice on the visible box, once into data-value and once into value,
// both HTML-encoded.
WriteLiteral(" data-value=\"");

#line 60 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                                 Write(Model.Expression.Conditions[i].Value);

#line default
#line hidden
WriteLiteral("\"");

// The value attribute uses the same source as data-value, so the two start out equal for each
// rendered row.
WriteAttribute("value", Tuple.Create(" value=\"", 2796), Tuple.Create("\"", 2841)
#line 60 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 2804), Tuple.Create<System.Object, System.Int32>(Model.Expression.Conditions[i].Value
#line 60 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                                                              , 2804), false)
);

WriteLiteral(" />\r\n                        </td>\r\n");
#line 62 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                    }

#line default
#line hidden
WriteLiteral("                    <td>\r\n");

WriteLiteral("                        ");

#line 65 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                   // Index is posted through a hidden field per row, next to the delete icon, so
                   // it is submitted even when VariablesOnly hides the other cells.
                   Write(Html.HiddenFor(x => x.Expression.Conditions[i].Index, new {
                                @class = "v-conditionIndex",
                                data_name = "Index"
                            }));

#line default
#line hidden
WriteLiteral("\r\n                        <span");

// The delete icon's title comes from a resource label and is HTML-encoded when it is written as an
// attribute value.
WriteLiteral(" class=\"fa fa-times deleteRow h-deleteRow\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3136), Tuple.Create("\"", 3172)
#line 68 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 3144), Tuple.Create<System.Object, System.Int32>(Resources.Labels.RemoveItem
#line 68 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                           , 3144), false)
);

WriteLiteral("></span>\r\n                    </td>\r\n                </tr>\r\n");
#line 71 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
            }

#line default
#line hidden
WriteLiteral("        </tbody>\r\n        <tfoot");

// The footer holds a blank row with the same classes and data-name markers as the data rows and is
// hidden with display:none. Its inputs have no name attribute, so browsers do not submit them with
// the form.
WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n            <tr");

WriteLiteral(" class=\"v-conditionRow\"");

WriteLiteral(">\r\n                <td");

WriteLiteral(" class=\"v-index\"");

WriteLiteral("></td>\r\n                <td>\r\n                    <input");

// Unlike the data rows, the template's variable input is raw markup with no model binding and no
// value.
WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-conditionVariable\"");

WriteLiteral(" data-name=\"VariableName\"");

WriteLiteral(" />\r\n                </td>\r\n");
#line 82 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                
                
                #line default
                #line hidden
                
                #line 83 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                 // The same VariablesOnly test as in the header and the body keeps the template
                 // row's column count in step with them.
                 if(!Model.VariablesOnly){

#line default
#line hidden
WriteLiteral("                    <td>\r\n");
WriteLiteral("                        ");

#line 85 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                   // The template's operator dropdown is built from QuotaOperatorType under the
                   // fixed name OperatorsDropDownList, with Equals preselected, rather than being
                   // bound to a condition.
                   Write(Html.EnumDropDownListCustom<QuotaOperatorType>("OperatorsDropDownList", QuotaOperatorType.Equals, new {
                                @class = "v-conditionOperator",
                                data_name = "Operator"
                            }));

#line default
#line hidden
WriteLiteral("\r\n                    </td>\r\n");
WriteLiteral("                    <td>\r\n                        <input");

// The empty hidden value field and the unnamed text box repeat the pairing used in data rows, but
// carry no data-value.
WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-conditionValue\"");

WriteLiteral(" data-name=\"Value\"");

WriteLiteral(" />\r\n                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"h-conditionValueAutocomplete\"");

WriteLiteral(" />\r\n                    </td>\r\n");
#line 93 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                }

#line default
#line hidden
// The last cell mirrors a data row's last cell: a hidden index field marked with data-name Index,
// followed by a delete icon.
WriteLiteral("                <td>\r\n                    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-conditionIndex\"");

WriteLiteral(" data-name=\"Index\"");

WriteLiteral(" />\r\n                    <span");

WriteLiteral(" class=\"fa fa-times deleteRow h-deleteRow\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4242), Tuple.Create("\"", 4278)
#line 96 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4250), Tuple.Create<System.Object, System.Int32>(Resources.Labels.RemoveItem
#line 96 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                           , 4250), false)
);

WriteLiteral("></span>\r\n                </td>\r\n            </tr>\r\n        </tfoot>\r\n    </table>\r\n    <div");

WriteLiteral(" class=\"add-item-panel\"");

WriteLiteral(">\r\n        <a");

// The add link has no href. Its title and visible text come from resource labels, and its icon
// carries the lockOnReadOnly class.
WriteAttribute("title", Tuple.Create(" title=\"", 4407), Tuple.Create("\"", 4445)
#line 101 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
, Tuple.Create(Tuple.Create("", 4415), Tuple.Create<System.Object, System.Int32>(Resources.Labels.AddCondition
#line 101 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                            , 4415), false)
);

WriteLiteral(" class=\"h-addConditionRow button-add\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fa fa-plus lockOnReadOnly\"");

WriteLiteral("></span>\r\n            <span");

WriteLiteral(" class=\"text\"");

WriteLiteral(">");

#line 102 "..\..\Areas\Survey\Views\Quotas\EditorTemplates\CriterionExpressionEditor.cshtml"
                                                          Write(Resources.Labels.Add);

#line default
#line hidden
WriteLiteral("</span>\r\n        </a> \r\n    </div>\r\n</div>\r\n");
        }
    }
}
namespace __ASP
{
    #line hidden
    /// <summary>
    /// The private constructor means the class cannot be instantiated; its one member is a static
    /// method.
    /// </summary>
    internal class FastObjectFactory_app_web_jawdlcl1
    {
        private FastObjectFactory_app_web_jawdlcl1() { }
        /// <summary>
        /// Returns a fresh view instance on every call, so no state in Execute is shared between
        /// callers.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views_Quotas_EditorTemplates_CriterionExpressionEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Quotas_EditorTemplates_CriterionExpressionEditor_cshtml();
        }
    }
}
#pragma warning restore 1591
