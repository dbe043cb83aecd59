/*
 * Renders one table row of the highlight-categories editor for a single variable. The row has a
 * name input, the translated text, a visibility checkbox, a color picker, a logic icon and a
 * delete icon. Every element id ends with the variable's Id, so rows for different variables get
 * distinct ids. The skip logic is written as JSON into the row's data-hidelogic attribute only
 * when the model supplies a JsonConverter. The same skip logic decides whether the eye icon gets
 * the extra "skip" class.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.UI;
using A4Survey;
using A4Survey.Areas.Survey.Models;
using A4Survey.Helpers;
using Evsano.API.Enums;
using Evsano.API.Entities;
using Newtonsoft.Json;
using Resources;
using Torrira.SAT.DAL.Entities;

#line 1 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"

#line default
#line hidden

namespace ASP
{
    #line hidden
    /// <summary>
    /// View page typed to TextHighlightCategoriesListRowModel; Execute reads the variable, language
    /// and optional converter from it.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__TextHighlightCategoriesListRow_cshtml : System.Web.Mvc.WebViewPage<TextHighlightCategoriesListRowModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__TextHighlightCategoriesListRow_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; any other runtime type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Computes the row's values once up front, then writes the markup in document order.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 1 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
Evsano.API.Entities.IVariable v = Model.Variable;
ILanguage language = Model.Language;
int variableId = v.Id;
// True when skip logic exists and either uses the CodePlex syntax type or has at least one
// condition. A non-null SkipLogic of another syntax type with zero conditions counts as none.
// Because && and || short-circuit, Count() is reached only for non-CodePlex logic.
bool hasSkipLogic = v.SkipLogic != null && (v.SkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.CodePlex || v.SkipLogic.SkipLogicConditions.Count() > 0);

#line default
#line hidden

            
            #line 5 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
  
    // Gates the JSON output below; without a converter data-hidelogic is written as an empty
    // string.
    bool jsonConverterDefined = Model.JsonConverter != null;

#line default
#line hidden

WriteLiteral("\r\n<tr");

// The literal "VariableRow" (true flag: written as is) is joined with the Id, so a variable with
// Id 42 gets id="VariableRow42".
WriteAttribute("id", Tuple.Create(" id=\"", 431), Tuple.Create("\"", 452)
, Tuple.Create(Tuple.Create("", 436), Tuple.Create("VariableRow", 436), true)
            
            #line 9 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                     , Tuple.Create(Tuple.Create("", 447), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
            , 447), false)
);

WriteLiteral(" class=\"question-editable-item v-questionEditableItem\"");

WriteLiteral("\r\n    data-hidelogic=\"");

            
            #line 10 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
               // Write HTML-encodes the JSON, so its double quotes become &quot; and cannot close
               // the attribute early. With a converter present but SkipLogic null, Json.NET writes
               // the text null.
               Write(jsonConverterDefined ? JsonConvert.SerializeObject(v.SkipLogic, Model.JsonConverter) : string.Empty);

#line default
#line hidden

// Closes data-hidelogic, which was opened inside the literal above rather than through
// WriteAttribute.
WriteLiteral("\"");

WriteLiteral(">\r\n\r\n    <td");

WriteLiteral(" class=\"choice-name\"");

WriteLiteral(">\r\n        <input");

WriteAttribute("id", Tuple.Create(" id=\"", 711), Tuple.Create("\"", 742)
, Tuple.Create(Tuple.Create("", 716), Tuple.Create("highlightCategoryName", 716), true)
            
            #line 13 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                        , Tuple.Create(Tuple.Create("", 737), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
            , 737), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-highlightCategoryName v-itemName\"");

// The name is the input's value; under Razor's conditional-attribute rules a null Name drops the
// value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 831), Tuple.Create("\"", 853)
            
            #line 13 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                                                                                                        , Tuple.Create(Tuple.Create("", 839), Tuple.Create<System.Object, System.Int32>(v.Name
            
            #line default
            #line hidden
            , 839), false)
);

WriteLiteral(" />\r\n    </td>\r\n\r\n    <td");

WriteLiteral(" class=\"choice-text\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

WriteAttribute("id", Tuple.Create(" id=\"", 933), Tuple.Create("\"", 965)
, Tuple.Create(Tuple.Create("", 938), Tuple.Create("highlightCategoryLabel", 938), true)
            
            #line 17 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                            , Tuple.Create(Tuple.Create("", 960), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
            , 960), false)
);

WriteLiteral(" class=\"editable lockOnReadOnly v-variableSetting v-itemText v-highlightCategoryLabel v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 17 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                                                                                                                                                     // The text setting for the model's language becomes
                                                                                                                                                     // the content of the editable div.
                                                                                                                                                     Write(v.GetTranslatableSetting("Text", language));

#line default
#line hidden

WriteLiteral("</div>\r\n        </div>\r\n    </td>\r\n\r\n    <td");

WriteLiteral(" class=\"choice-visible choice-standard\"");

WriteLiteral(">\r\n        <input");

WriteAttribute("id", Tuple.Create(" id=\"", 1243), Tuple.Create("\"", 1268)
, Tuple.Create(Tuple.Create("", 1248), Tuple.Create("variableVisible", 1248), true)
            
            #line 21 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                         , Tuple.Create(Tuple.Create("", 1263), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
            , 1263), false)
);

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-highlightCategoryVisible\"");

WriteLiteral(" ");

            
            #line 21 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                                                                                                                                                     // Id 0 always renders "checked". Otherwise the
                                                                                                                                                     // "Visible" setting, read with string.Empty as the
                                                                                                                                                     // default, must equal "true" exactly, case included.
                                                                                                                                                     // For example, Id 5 with "true" is checked, and
                                                                                                                                                     // "True" or an empty value is not.
                                                                                                                                                     Write(v.Id == 0 ? "checked" : v.GetVariableTypeSetting<string>("Visible", string.Empty).ToString() == "true" ? "checked" : "");

#line default
#line hidden

WriteLiteral(" />\r\n    </td>\r\n\r\n    <td");

WriteLiteral(" class=\"choice-color v-highlightCategoryColorColumn\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 25 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
// The picker's name is "categoryColor" plus the Id (for example categoryColor42), and it starts
// from the "Color" setting read with string.Empty as the default. The v-variableSetting class and
// the "Color" setting marker group it with the row's other setting inputs.
Write(Html.ColorPicker(string.Format("categoryColor{0}", variableId), v.GetVariableTypeSetting<string>("Color", string.Empty).ToString(), new { @class = "v-variableSetting", data_setting = "Color" }));

#line default
#line hidden

WriteLiteral("\r\n    </td>\r\n\r\n    <td");

WriteLiteral(" class=\"choice-logic\"");

WriteLiteral(">\r\n        <span");

// Without skip logic the class is "fa fa-eye skip lockOnReadOnly h-editRowLogic"; with it the
// extra "skip" is left out.
WriteAttribute("class", Tuple.Create(" class=\"", 1911), Tuple.Create("\"", 1994)
            
            #line 28 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1919), Tuple.Create<System.Object, System.Int32>(!hasSkipLogic ? "fa fa-eye skip" : "fa fa-eye"
            
            #line default
            #line hidden
            , 1919), false)
, Tuple.Create(Tuple.Create(" ", 1964), Tuple.Create("lockOnReadOnly", 1965), true)
, Tuple.Create(Tuple.Create(" ", 1979), Tuple.Create("h-editRowLogic", 1980), true)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1995), Tuple.Create("\"", 2030)
            
            #line 28 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                                                           , Tuple.Create(Tuple.Create("", 2003), Tuple.Create<System.Object, System.Int32>(Labels.EditLogic
            
            #line default
            #line hidden
            , 2003), false)
);

WriteLiteral("></span>\r\n    </td>\r\n\r\n    <td");

WriteLiteral(" class=\"choice-edition-column-buttons\"");

WriteLiteral(">\r\n        <span");

// The delete icon carries no variable Id, unlike the row's other controls.
WriteLiteral(" class=\"fa fa-times lockOnReadOnly h-deleteRow v-itemOption\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2175), Tuple.Create("\"", 2207)
            
            #line 31 "C:\Inetpub\Evsano.NetCore\Application\Survey\Areas\Survey\Views\Questionnaire\ReservedControls\_TextHighlightCategoriesListRow.cshtml"
                                                                 , Tuple.Create(Tuple.Create("", 2183), Tuple.Create<System.Object, System.Int32>(Labels.Delete
            
            #line default
            #line hidden
            , 2183), false)
);

WriteLiteral("></span>\r\n    </td>\r\n</tr>\r\n");

        }
    }
}
#pragma warning restore 1591
