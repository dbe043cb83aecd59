/*
 * Renders one HTML table row that lets a questionnaire editor view and change a single
 * dropdown-list variable taken from the model. Execute first pulls the variable and its Id, then
 * writes the row cell by cell: a running index, the name, the translatable text, optional width
 * and height, minimum and maximum answer counts, hidden inputs carrying randomization and
 * elimination settings and the choice-list references, and three action icons. Each element id is
 * a fixed prefix plus the variable Id, so every control in the row can be found by id for that one
 * variable. The width and height cells appear only when Model.UseS2 is false, and the model's
 * RowIndex is changed as a side effect of rendering.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Dynamic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Web;
    using System.Web.Razor;
    using System.Web.Helpers;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using Evsano.API.Entities;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using A4Survey;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    /// <summary>
    /// The attribute ties this class to the partial view path, so a request for that path is served
    /// by running this class's Execute method.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/ReservedControls/_DropdownListRow.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__DropdownListRow_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.DropdownListRowModel>
    {
        /// <summary>
        /// The constructor does nothing; all rendering state comes from the Model and Context that
        /// the base page supplies.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__DropdownListRow_cshtml()
        {
        }
        /// <summary>
        /// Gives the current application object as the global_asax type for view code that needs
        /// application-level members.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the running application
                // object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole row in one pass. Output order equals the order of calls here, so moving
        /// a call moves the markup it writes.
        /// </summary>
        public override void Execute()
        {
// WriteLiteral writes raw text with no HTML encoding, which is needed for tags and attribute
// fragments.
WriteLiteral("\r\n");

    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
      // Model.Variable must be non-null; a null here makes the next line throw
      // NullReferenceException before any row markup is written.
      IVariable Variable = Model.Variable;
	// The Id is read once and reused as the suffix of every element id in the row, which keeps all
	// of the row's ids tied to the same variable.
	int variableId = Variable.Id;

    
    #line default
    #line hidden
// Opens the row element; its attributes follow in the next few calls.
WriteLiteral("\r\n\r\n<tr");

// WriteAttribute joins a literal part, written as is, with a value part that is HTML-encoded. For
// variable Id 42 this writes id="DropdownRow42". If every value part is null, the whole attribute
// is left out.
WriteAttribute("id", Tuple.Create(" id=\"", 225), Tuple.Create("\"", 246)
, Tuple.Create(Tuple.Create("", 230), Tuple.Create("DropdownRow", 230), true)
            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 241), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 241), false)
);

// These classes mark the row as an editable item so other code can select it by class.
WriteLiteral(" class=\"question-editable-item v-questionEditableItem\"");

// The data-listId attribute is built from separate writes: the opening text here, the encoded
// value next, and the closing quote after that.
WriteLiteral(" data-listId=\"");

            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
                                                // Write HTML-encodes the choice-list id, so
                                                // characters such as quotes cannot break out of the
                                                // attribute.
                                                Write(Variable.ChoiceListId);

            
            #line default
            #line hidden
// Closes the tr start tag and opens the index cell.
WriteLiteral("\">\r\n    <td");

WriteLiteral(" class=\"choice-index\"");

WriteLiteral(">\r\n        <span");

// The span's id is "dropIndex" plus the variable Id, for example dropIndex42.
WriteAttribute("id", Tuple.Create(" id=\"", 385), Tuple.Create("\"", 404)
, Tuple.Create(Tuple.Create("", 390), Tuple.Create("dropIndex", 390), true)
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 399), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 399), false)
);

WriteLiteral(" class=\"v-itemIndex\"");

WriteLiteral(">");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
                        // Post-increment: the current RowIndex is printed and the model's value
                        // then goes up by one. With RowIndex 3 the span shows 3 and the model
                        // holds 4, so a caller that reuses this model for the next row gets 4
                        // there.
                        Write(Model.RowIndex++);

            
            #line default
            #line hidden
// Closes the index cell and starts the name cell.
WriteLiteral("</span>\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"choice-name\"");

WriteLiteral(">\r\n        <input");

// Text input with id "dropdownName" plus the variable Id, holding the variable's name.
WriteAttribute("id", Tuple.Create(" id=\"", 509), Tuple.Create("\"", 531)
, Tuple.Create(Tuple.Create("", 514), Tuple.Create("dropdownName", 514), true)
            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 526), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 526), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-dropdownName v-itemName\"");

// The name is HTML-encoded into the value attribute. If Name is null, the value attribute is left
// out and the input starts empty.
WriteAttribute("value", Tuple.Create(" value=\"", 611), Tuple.Create("\"", 633)
            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 619), Tuple.Create<System.Object, System.Int32>(Variable.Name
            
            #line default
            #line hidden
, 619), false)
);

WriteLiteral(" />\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"choice-text\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

// The text container's id is "dropText" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 711), Tuple.Create("\"", 729)
, Tuple.Create(Tuple.Create("", 716), Tuple.Create("dropText", 716), true)
            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 724), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 724), false)
);

// The long class list is split across two string literals joined with +, so it is still written as
// a single string.
WriteLiteral(" class=\"editable lockOnReadOnly v-variableSetting v-itemText v-dropdownText v-qeRich" +
"EditText\"");

WriteLiteral(">");

            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
                                                                                                       // Writes the "Text" setting for Model.Language as
                                                                                                       // the div's content. Write HTML-encodes the result
                                                                                                       // unless the returned object is an IHtmlString.
                                                                                                       Write(Variable.GetTranslatableSetting("Text", Model.Language));

            
            #line default
            #line hidden
// Closes the text cell; what follows depends on the UseS2 flag.
WriteLiteral("</div>\r\n        </div>\r\n    </td>\r\n");

            
            #line 26 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
     // When UseS2 is true this block is skipped, so the row has two fewer cells than when it is
     // false, and any table layout around it has to match.
     if (!Model.UseS2)
    {

            
            #line default
            #line hidden
WriteLiteral("        <td");

WriteLiteral(" class=\"choice-standard\"");

WriteLiteral(">\r\n            <input");

// Width input id is "dropWidth" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 1019), Tuple.Create("\"", 1038)
, Tuple.Create(Tuple.Create("", 1024), Tuple.Create("dropWidth", 1024), true)
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1033), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 1033), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-dropdownWidth v-validatePositiveInt\"");

// The Width setting is read as a string and encoded into value. A null setting leaves the value
// attribute out rather than writing an empty one.
WriteAttribute("value", Tuple.Create(" value=\"", 1130), Tuple.Create("\"", 1194)
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1138), Tuple.Create<System.Object, System.Int32>(Variable.GetSetting<string>("Width")
            
            #line default
            #line hidden
, 1138), false)
);

WriteLiteral(" />\r\n        </td>\r\n");

// Starts the height cell, which is also rendered only when UseS2 is false.
WriteLiteral("        <td");

WriteLiteral(" class=\"choice-standard\"");

WriteLiteral(">\r\n            <input");

WriteAttribute("id", Tuple.Create(" id=\"", 1271), Tuple.Create("\"", 1291)
, Tuple.Create(Tuple.Create("", 1276), Tuple.Create("dropHeight", 1276), true)
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1286), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 1286), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-dropdownHeight v-validatePositiveInt\"");

// The Height setting is read as a string and handled the same way as Width: encoded, and left out
// when null.
WriteAttribute("value", Tuple.Create(" value=\"", 1384), Tuple.Create("\"", 1449)
            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1392), Tuple.Create<System.Object, System.Int32>(Variable.GetSetting<string>("Height")
            
            #line default
            #line hidden
, 1392), false)
);

// Closes the height cell; the end of the UseS2 block follows.
WriteLiteral(" />\r\n        </td>\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
    }

            
            #line default
            #line hidden
// Cells from here on are written whatever the value of UseS2.
WriteLiteral("    <td");

WriteLiteral(" class=\"choice-dimension\"");

WriteLiteral(">\r\n        <input");

// Minimum-answers input id is "dropMin" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 1526), Tuple.Create("\"", 1543)
, Tuple.Create(Tuple.Create("", 1531), Tuple.Create("dropMin", 1531), true)
            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1538), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 1538), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-dropdownMin v-validatePositiveInt\"");

// The prefix starts with a line break and indentation, so value begins on its own line in the
// HTML, which browsers ignore. The value comes from QuestionnaireHelpers.GetVariableTypeSetting
// read as int? under "MinRequiredAnswers", with "1" passed as the last argument.
WriteAttribute("value", Tuple.Create("\r\n               value=\"", 1633), Tuple.Create("\"", 1764)
            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1657), Tuple.Create<System.Object, System.Int32>(A4Survey.Helpers.QuestionnaireHelpers.GetVariableTypeSetting<int?>(Variable, "MinRequiredAnswers", "1")
            
            #line default
            #line hidden
, 1657), false)
);

WriteLiteral(" />\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"choice-dimension\"");

WriteLiteral(">\r\n        <input");

// Maximum-answers input id is "dropMax" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 1830), Tuple.Create("\"", 1847)
, Tuple.Create(Tuple.Create("", 1835), Tuple.Create("dropMax", 1835), true)
            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1842), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 1842), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"lockOnReadOnly v-variableSetting v-dropdownMax v-validatePositiveInt\"");

// Same pattern as the minimum: a nullable int read under "MaxAllowedAnswers" with "1" passed as
// the last argument, and a line break before value.
WriteAttribute("value", Tuple.Create("\r\n               value=\"", 1937), Tuple.Create("\"", 2067)
            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 1961), Tuple.Create<System.Object, System.Int32>(A4Survey.Helpers.QuestionnaireHelpers.GetVariableTypeSetting<int?>(Variable, "MaxAllowedAnswers", "1")
            
            #line default
            #line hidden
, 1961), false)
);

WriteLiteral(" />\r\n    </td>\r\n    <td");

// This cell holds the hidden setting inputs and the action icons.
WriteLiteral(" class=\"choice-edition-column-buttons\"");

WriteLiteral(">\r\n        <input");

// Hidden input id "dropPat" plus the variable Id, carrying the randomization pattern.
WriteAttribute("id", Tuple.Create(" id=\"", 2146), Tuple.Create("\"", 2163)
, Tuple.Create(Tuple.Create("", 2151), Tuple.Create("dropPat", 2151), true)
            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2158), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 2158), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownPattern variableSetting\"");

// Reads "RandomizationPattern" as byte? and passes the string form of RandomizationPattern.None as
// the last argument. The result is encoded into value.
WriteAttribute("value", Tuple.Create(" value=\"", 2220), Tuple.Create("\"", 2376)
, Tuple.Create(Tuple.Create("", 2228), Tuple.Create<System.Object, System.Int32>(A4Survey.Helpers.QuestionnaireHelpers.GetVariableTypeSetting<byte?>(Variable, "RandomizationPattern", RandomizationPattern.None.ToValueString())
, 2228), false)
);

WriteLiteral(" />\r\n        <input");

// Hidden input id "dropPatCol" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 2396), Tuple.Create("\"", 2416)
, Tuple.Create(Tuple.Create("", 2401), Tuple.Create("dropPatCol", 2401), true)
            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2411), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 2411), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownPatternColumns variableSetting\"");

// Carries the "RandomizationGroupCount" setting as a string; the attribute is left out if the
// setting is null.
WriteAttribute("value", Tuple.Create(" value=\"", 2480), Tuple.Create("\"", 2564)
            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2488), Tuple.Create<System.Object, System.Int32>(Variable.GetSetting<string>("RandomizationGroupCount")
            
            #line default
            #line hidden
, 2488), false)
);

WriteLiteral(" />\r\n        <input");

// Hidden input id "dropPatSync" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 2584), Tuple.Create("\"", 2605)
, Tuple.Create(Tuple.Create("", 2589), Tuple.Create("dropPatSync", 2589), true)
            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2600), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 2600), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownPatternSync variableSetting\"");

// Carries the "RandomizationSynchronizedQuestionId" setting as a string; the attribute is left out
// when it is null.
WriteAttribute("value", Tuple.Create(" value=\"", 2666), Tuple.Create("\"", 2763)
            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2674), Tuple.Create<System.Object, System.Int32>(Variable.GetSetting<string>("RandomizationSynchronizedQuestionId")
            
            #line default
            #line hidden
, 2674), false)
);

WriteLiteral(" />\r\n        <input");

// Hidden input id "dropElimIf" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 2783), Tuple.Create("\"", 2803)
, Tuple.Create(Tuple.Create("", 2788), Tuple.Create("dropElimIf", 2788), true)
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2798), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 2798), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownEliminateIf variableSetting\"");

// Carries the "EliminateChoicesIfVariablesAnswered" setting as a string, HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 2864), Tuple.Create("\"", 2959)
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2872), Tuple.Create<System.Object, System.Int32>(Variable.GetSetting<string>("EliminateChoicesIfVariablesAnswered")
            
            #line default
            #line hidden
, 2872), false)
);

WriteLiteral(" />\r\n        <input");

// Hidden input id "dropElimIfNot" plus the variable Id.
WriteAttribute("id", Tuple.Create(" id=\"", 2979), Tuple.Create("\"", 3002)
, Tuple.Create(Tuple.Create("", 2984), Tuple.Create("dropElimIfNot", 2984), true)
            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 2997), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 2997), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownEliminateIfNot variableSetting\"");

// Carries the "EliminateChoicesIfVariablesNotAnswered" setting as a string, HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 3066), Tuple.Create("\"", 3165)
            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3074), Tuple.Create<System.Object, System.Int32>(Variable.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered")
            
            #line default
            #line hidden
, 3074), false)
);

WriteLiteral(" />\r\n        <input");

// Hidden input id "dropChoiceList" plus the variable Id. It has no variableSetting class, unlike
// the inputs above it.
WriteAttribute("id", Tuple.Create(" id=\"", 3185), Tuple.Create("\"", 3209)
, Tuple.Create(Tuple.Create("", 3190), Tuple.Create("dropChoiceList", 3190), true)
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3204), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 3204), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownChoiceListId\"");

// Takes ChoiceListId from Model.UseSameAs rather than from the variable, so it can differ from the
// data-listId on the row. UseSameAs must be non-null, or rendering throws partway through the row.
WriteAttribute("value", Tuple.Create(" value=\"", 3255), Tuple.Create("\"", 3292)
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3263), Tuple.Create<System.Object, System.Int32>(Model.UseSameAs.ChoiceListId
            
            #line default
            #line hidden
, 3263), false)
);

WriteLiteral(" />\r\n        <input");

WriteAttribute("id", Tuple.Create(" id=\"", 3312), Tuple.Create("\"", 3340)
, Tuple.Create(Tuple.Create("", 3317), Tuple.Create("dropSharedQuestion", 3317), true)
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3335), Tuple.Create<System.Object, System.Int32>(variableId
            
            #line default
            #line hidden
, 3335), false)
);

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"v-dropdownSharedQuestionName\"");

// Carries the shared choice-list question from Model.UseSameAs, also HTML-encoded.
WriteAttribute("value", Tuple.Create(" value=\"", 3392), Tuple.Create("\"", 3441)
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3400), Tuple.Create<System.Object, System.Int32>(Model.UseSameAs.SharedChoiceListQuestion
            
            #line default
            #line hidden
, 3400), false)
);

WriteLiteral(" />\r\n        <span");

WriteLiteral(" class=\"inline text-option h-editDropdownChoices\"");

// The tooltip text comes from the localized resource label, so it follows the current UI culture.
WriteAttribute("title", Tuple.Create(" title=\"", 3509), Tuple.Create("\"", 3546)
            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3517), Tuple.Create<System.Object, System.Int32>(Resources.Labels.EditChoices
            
            #line default
            #line hidden
, 3517), false)
);

WriteLiteral("><a>");

            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
                                                                                                                // The same localized label is written as the link
                                                                                                                // text, encoded by Write.
                                                                                                                Write(Resources.Labels.EditChoices);

            
            #line default
            #line hidden
WriteLiteral("</a></span>\r\n        <span");

// Pencil icon for editing options; lockOnReadOnly puts it in the same class-based group as the
// editable inputs.
WriteLiteral(" class=\"fa fa-pencil lockOnReadOnly h-editDropdownOptions\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3664), Tuple.Create("\"", 3694)
            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3672), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Edit
            
            #line default
            #line hidden
, 3672), false)
);

WriteLiteral("></span>\r\n        <span");

// Delete icon; the trailing space inside the class string does not change which classes apply.
WriteLiteral(" class=\"fa fa-times lockOnReadOnly h-deleteRow h-deleteDropdown v-itemOption \"");

WriteAttribute("title", Tuple.Create(" title=\"", 3796), Tuple.Create("\"", 3828)
            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_DropdownListRow.cshtml"
, Tuple.Create(Tuple.Create("", 3804), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Delete
            
            #line default
            #line hidden
, 3804), false)
);

// Closes the last cell and the row, so the partial outputs one complete tr element.
WriteLiteral("></span>\r\n    </td>\r\n</tr>\r\n");

        }
    }
}
#pragma warning restore 1591
