/*
 * Renders one table row of a questionnaire choice editor from a ChoiceListRowModel, showing and
 * editing a single choice's settings. Execute reads Model.Choice, works out whether the choice
 * carries skip or display logic, and then writes the row's cells in order: index, code, available
 * choice, text, parent, open-end type and settings, the default/visible/exclusive/fixed/header
 * checkboxes, image URL, color, an optional logic cell, and move/delete buttons. Most element ids
 * are a fixed prefix followed by the choice Id, so rows for choices with different Ids get
 * different ids. Rendering also increments Model.RowIndex, and Model.Header disables several
 * inputs.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Models;

    #line 2 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
    using Evsano.API.Entities;

    #line default
    #line hidden
    using Evsano.API.Enums;
    using A4Survey.Areas.Survey.Models;
    using System.Web.WebPages.Html;

    #line 11 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"

    #line default
    #line hidden

    #line 12 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"

    #line default
    #line hidden

    #line 13 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"

    #line default
    #line hidden

    #line 14 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
    using Resources;

    #line default
    #line hidden

    #line 15 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"

    #line default
    #line hidden

    #line 16 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"

    #line default
    #line hidden

    #line 17 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// A page typed to ChoiceListRowModel, so Model is that type throughout Execute. All of the
    /// row's markup is produced by Execute, in the order the statements run.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListRow_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ChoiceListRowModel>
    {
        /// <summary>
        /// Takes no arguments and sets nothing. All state comes from Model and the page context
        /// when Execute runs.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_Controls__ChoiceListRow_cshtml()
        {
        }
        /// <summary>
        /// Exposes the running application object as global_asax by casting
        /// Context.ApplicationInstance. If the application object is a different type, the cast
        /// throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Writes the whole row to the page output. Literal markup goes through WriteLiteral
        /// unencoded, Write HTML-encodes values, and WriteAttribute builds attributes from literal
        /// and value parts. Statement order is exactly the order of the HTML.
        /// </summary>
        public override void Execute()
        {
// Leading line break that is written before the row element.
WriteLiteral("\r\n");

            
            #line 3 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
            // Every later cell reads from this choice. Nothing checks it for null, so a model
            // without a Choice throws NullReferenceException when Id is read on the next line.
            IChoice choice = Model.Choice;
            // Cached once because nearly every element id below appends this number. For example,
            // Id 42 gives ChoiceRow42, choiceCode42 and choiceOpenEnd42.
            int choiceId = choice.Id;
            
            #line default
            #line hidden
            
            #line 4 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
            // True when either SkipLogic or DisplayLogic is present and set up. Because && binds
            // tighter than ||, each side reads: not null, and then either (type is Advanced and
            // Syntax is non-empty) or at least one condition. For example, SkipLogic null and
            // DisplayLogic of a non-Advanced type with two conditions gives true. An Advanced
            // logic with empty Syntax still counts if it has conditions. The conditions count is
            // read whenever the Advanced test fails, so a non-null logic whose SkipLogicConditions
            // is null throws from Count().
            bool hasLogic = ((choice.SkipLogic != null && (choice.SkipLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced && !string.IsNullOrEmpty(choice.SkipLogic.Syntax) || choice.SkipLogic.SkipLogicConditions.Count() > 0)) || (choice.DisplayLogic != null && (choice.DisplayLogic.SkipLogicSyntaxType == SkipLogicSyntaxType.Advanced && !string.IsNullOrEmpty(choice.DisplayLogic.Syntax) || choice.DisplayLogic.SkipLogicConditions.Count() > 0)));

            
            #line default
            #line hidden
// Opens the row element. The attributes follow before the closing bracket.
WriteLiteral("\r\n\r\n<tr");

// Row id is "ChoiceRow" followed by the choice Id. The true flag marks the prefix as literal text
// written as-is, and the false flag marks choiceId as a value that is HTML-encoded.
WriteAttribute("id", Tuple.Create(" id=\"", 844), Tuple.Create("\"", 863), 
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
             Tuple.Create(Tuple.Create("", 849), Tuple.Create<System.Object, System.Int32>("ChoiceRow", 849), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 858), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                          , 858), false)
);

// Fixed class list shared by every rendered row.
WriteLiteral(" class=\"question-editable-item v-questionEditableItem\"");

// Closes the row start tag and opens the first cell.
WriteLiteral(">\r\n    <td");

WriteLiteral(" class=\"choice-index\"");

WriteLiteral("><span");

// The index span's id is "choiceIndex" plus the Id, so each row's index can be found by the choice
// it belongs to.
WriteAttribute("id", Tuple.Create(" id=\"", 955), Tuple.Create("\"", 976), 
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
             Tuple.Create(Tuple.Create("", 960), Tuple.Create<System.Object, System.Int32>("choiceIndex", 960), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 971), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                        , 971), false)
);

WriteLiteral(" class=\"v-itemIndex\"");

WriteLiteral(">");

            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                           // Post-increment writes the current index and then
                                           // advances it. RowIndex 3 shows 3 and leaves 4 on the
                                           // model. When one model instance is reused for several
                                           // rows, the rows therefore number consecutively.
                                           Write(Model.RowIndex++);

            
            #line default
            #line hidden
// Closes the index cell and opens the code cell.
WriteLiteral("</span></td>\r\n    <td");

WriteLiteral(" class=\"choice-code choice-standard\"");

WriteLiteral(">\r\n        <input");

// Code input id is "choiceCode" plus the Id. It is written without quotes, which holds because the
// value is a fixed word plus an integer with no spaces.
WriteAttribute("id", Tuple.Create(" id=", 1091), Tuple.Create("", 1110), 
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 1095), Tuple.Create<System.Object, System.Int32>("choiceCode", 1095), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 1105), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                              , 1105), false)
);

// Plain text input for the choice code.
WriteLiteral(" type=\"text\"");

// Class list for the code input. It shares lockOnReadOnly and v-choiceSetting with the other
// editable controls in the row.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-choiceCode v-itemName\"");

// The code box is prefilled with choice.Value, HTML-encoded as a value part.
WriteAttribute("value", Tuple.Create(" value=\"", 1185), Tuple.Create("\"", 1206), 
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                  Tuple.Create(Tuple.Create("", 1193), Tuple.Create<System.Object, System.Int32>(choice.Value
            
            #line default
            #line hidden
, 1193), false)
);

// Separates the disabled flag from the preceding attribute.
WriteLiteral(" ");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                                 // Header rows get a bare disabled attribute on the
                                                                                                                                 // code input. By HTML rules, a disabled control is
                                                                                                                                 // not submitted with a form and cannot be edited.
                                                                                                                                 Write(Model.Header ? "disabled" : "");

            
            #line default
            #line hidden
// Closes the code input and cell and opens the available-choice cell.
WriteLiteral("/>\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"available-choice\"");

WriteLiteral(">\r\n        <input");

// Fixed id, not built from the choice Id like the others.
WriteLiteral(" id=\"availableChoice\"");

WriteLiteral(" type=\"text\"");

// No value attribute is written, so this input starts empty on every row.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-availableChoice\"");

// Closes the available-choice input and opens the text cell.
WriteLiteral(" />\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"choice-text\"");

// Opens the nested divs that hold the editable choice text.
WriteLiteral(">\r\n        <div>\r\n            <div");

// The id is written only for a positive Id. For Id 0 or less, the single value part is null, and
// WriteAttribute omits a null-only attribute entirely, so the div gets no id at all.
WriteAttribute("id", Tuple.Create(" id=\"", 1472), Tuple.Create("\"", 1530), 
            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
             Tuple.Create(Tuple.Create("", 1477), Tuple.Create<System.Object, System.Int32>(choiceId > 0 ? $"choiceText{choiceId}" : null, 1477), false)
            
            #line default
            #line hidden
);

// Class list that marks the div as rich-text editable; the string is split across two literals
// joined with +.
WriteLiteral(" class=\"editable lockOnReadOnly v-itemText v-choiceText v-qeRichEditText v-ch" +
"oiceSetting\"");

// Opens data-prev; the localized choice text follows and the closing quote is written separately
// after it.
WriteLiteral(" data-prev=\"");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                       // data-prev gets the same localized text that is
                                                                                                                       // shown inside the div, so the two start equal.
                                                                                                                       // Write HTML-encodes it, so markup in the text
                                                                                                                       // appears as escaped characters inside the
                                                                                                                       // attribute.
                                                                                                                       Write(choice.GetText(Model.Language));

            
            #line default
            #line hidden
// Closes the data-prev attribute quote.
WriteLiteral("\"");

// Ends the div start tag; the div's content follows.
WriteLiteral(">");

            
            #line 15 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                                                                       // Writes the text a second time, as the div's
                                                                                                                                                                       // content, in the model's language. This is also
                                                                                                                                                                       // encoded, so tags in the text show as literal text
                                                                                                                                                                       // and are not rendered.
                                                                                                                                                                       Write(choice.GetText(Model.Language));

            
            #line default
            #line hidden
// Closes the text divs and cell and opens the parent cell.
WriteLiteral("</div>\r\n        </div>\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"choice-parent\"");

WriteLiteral(">\r\n        <input");

// Parent input id is "choiceParent" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 1777), Tuple.Create("\"", 1799), 
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
             Tuple.Create(Tuple.Create("", 1782), Tuple.Create<System.Object, System.Int32>("choiceParent", 1782), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 1794), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                          , 1794), false)
);

// Plain text input for the parent value.
WriteLiteral(" type=\"text\"");

// Class list for the parent input, sharing lockOnReadOnly and v-choiceSetting with the other row
// controls.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-choiceParent\"");

// Prefilled with choice.ParentValue. If that is null, the value attribute is left out and the box
// starts empty.
WriteAttribute("value", Tuple.Create(" value=\"", 1866), Tuple.Create("\"", 1893), 
            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                          Tuple.Create(Tuple.Create("", 1874), Tuple.Create<System.Object, System.Int32>(choice.ParentValue
            
            #line default
            #line hidden
, 1874), false)
);

// Closes the parent input and cell and opens the open-end cell.
WriteLiteral(" />\r\n    </td>\r\n    <td");

WriteLiteral(" class=\"choice-openEnd\"");

WriteLiteral(">\r\n        <div>\r\n            <div");

// Wraps whichever open-end type control the next branch chooses.
WriteLiteral(" class=\"open-end-division\"");

// Line break written before the chosen open-end control.
WriteLiteral(">\r\n");

            
            #line 22 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                 // UseS2 chooses the open-end control. True gives a checkbox that only says
                 // whether an open end exists. False gives a select that also picks Below or
                 // Right. Both controls share the id prefix "choiceOpenEnd" and the
                 // v-choiceOpenEndType class.
                 if (Model.UseS2)
                {

            
            #line default
            #line hidden
// Start of the checkbox form of the open-end control.
WriteLiteral("                    <input");

// The checkbox id is "choiceOpenEnd" plus the Id, the same id the select would use in the other
// branch.
WriteAttribute("id", Tuple.Create(" id=\"", 2083), Tuple.Create("\"", 2106), 
            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                  Tuple.Create(Tuple.Create("", 2088), Tuple.Create<System.Object, System.Int32>("choiceOpenEnd", 2088), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 2101), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                               , 2101), false)
);

// Checkbox type for the open-end control.
WriteLiteral(" type=\"checkbox\"");

// Same class list as the select form, so the same styling and class lookups reach whichever form
// is shown.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-choiceOpenEndType\"");

// Space before the checked flag.
WriteLiteral(" ");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                          // Checked for any open-end type other than None, so
                                                                                                                          // Below and Right both show as checked. The checkbox
                                                                                                                          // cannot show which of the two it is.
                                                                                                                          Write(choice.OpenEnd != OpenEndType.None ? "checked" : "");

            
            #line default
            #line hidden
// Spacing between the checked and disabled flags.
WriteLiteral("  ");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                                               // Header rows disable the checkbox, as with the code
                                                                                                                                               // input.
                                                                                                                                               Write(Model.Header ? "disabled" : "");

            
            #line default
            #line hidden
// Closes the checkbox tag.
WriteLiteral(">\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
// Start of the select form of the open-end control.
WriteLiteral("                <select");

// The select id is "choiceOpenEnd" plus the Id, matching the checkbox form.
WriteAttribute("id", Tuple.Create(" id=\"", 2358), Tuple.Create("\"", 2381), 
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                  Tuple.Create(Tuple.Create("", 2363), Tuple.Create<System.Object, System.Int32>("choiceOpenEnd", 2363), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 2376), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                               , 2376), false)
);

// Same class list as the checkbox form.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-choiceOpenEndType\"");

// Space before the disabled flag.
WriteLiteral(" ");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                          // Header rows disable the whole select.
                                                                                                                          Write(Model.Header ? "disabled" : "");

            
            #line default
            #line hidden
// Closes the select start tag and opens the None option.
WriteLiteral(">\r\n                    <option");

// Option values are the OpenEndType names None, Below and Right, one per option.
WriteLiteral(" value=\"None\"");

// Space before the selected flag.
WriteLiteral(" ");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                               // Marks None as selected when the choice has no open end. Each
                               // option tests one enum value. If OpenEnd holds any other value, no
                               // option is marked, and by HTML rules a single select then shows
                               // its first option.
                               Write(choice.OpenEnd == OpenEndType.None ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
// Closes the None option start tag.
WriteLiteral(">\r\n");

// Indentation before the option label.
WriteLiteral("                        ");

            
            #line 30 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   // Option labels come from the Types resources, so they follow the current UI
                   // culture, while the option values stay fixed.
                   Write(Resources.Types.None);

            
            #line default
            #line hidden
// Closes the None option and opens the Below option.
WriteLiteral("\r\n                    </option>\r\n                    <option");

// Value for the Below option.
WriteLiteral(" value=\"Below\"");

// Space before the selected flag.
WriteLiteral(" ");

            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                // Selected when the open end is placed below the choice.
                                Write(choice.OpenEnd == OpenEndType.Below ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
// Closes the Below option start tag.
WriteLiteral(">\r\n");

// Indentation before the option label.
WriteLiteral("                        ");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   // Localized label for Below.
                   Write(Resources.Types.Below);

            
            #line default
            #line hidden
// Closes the Below option and opens the Right option.
WriteLiteral("\r\n                    </option>\r\n                    <option");

// Value for the Right option.
WriteLiteral(" value=\"Right\"");

// Space before the selected flag.
WriteLiteral(" ");

            
            #line 35 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                // Selected when the open end is placed to the right.
                                Write(choice.OpenEnd == OpenEndType.Right ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
// Closes the Right option start tag.
WriteLiteral(">\r\n");

// Indentation before the option label.
WriteLiteral("                        ");

            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   // Localized label for Right.
                   Write(Resources.Types.Right);

            
            #line default
            #line hidden
// Closes the last option and the select.
WriteLiteral("\r\n                    </option>\r\n                </select>\r\n");

            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                }

            
            #line default
            #line hidden
// Closes the type wrapper and opens the settings block.
WriteLiteral("            </div>\r\n            <div");

// Fixed id for the open-end settings block.
WriteLiteral(" id=\"OpenEndSettingsDiv\"");

// Builds the class from four parts joined by single spaces. For OpenEnd None, the third part is "
// hidden", giving "lockOnReadOnly open-end-settings  hidden v-openEndDivision". For any other type
// it is empty, so the settings block shows only when an open end exists.
WriteAttribute("class", Tuple.Create(" class=\"", 3190), Tuple.Create("\"", 3313), 
            
            #line 41 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                         Tuple.Create(Tuple.Create("", 3198), Tuple.Create<System.Object, System.Int32>("lockOnReadOnly", 3198), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create(" ", 3212), Tuple.Create<System.Object, System.Int32>("open-end-settings", 3213), true)
, Tuple.Create(Tuple.Create(" ", 3230), Tuple.Create<System.Object, System.Int32>(choice.OpenEnd == OpenEndType.None ? " hidden" : string.Empty, 3231), false)
, Tuple.Create(Tuple.Create(" ", 3295), Tuple.Create<System.Object, System.Int32>("v-openEndDivision", 3296), true)
);

// Closes the settings div start tag and opens the edit icon.
WriteLiteral(">\r\n                <span");

// Pencil icon for editing the open-end settings.
WriteLiteral(" class=\"fa fa-pencil edit-choice v-choiceOpenEndSettings\"");

// Localized tooltip for the edit icon.
WriteAttribute("title", Tuple.Create(" title=\"", 3395), Tuple.Create("\"", 3432), 
            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                  Tuple.Create(Tuple.Create("", 3403), Tuple.Create<System.Object, System.Int32>(Labels.EditOpenEnd, 3403), false)
            
            #line default
            #line hidden
);

// Ends the icon start tag.
WriteLiteral(">");

// Closes the icon and starts the hidden inputs.
WriteLiteral("</span>\r\n                <input");

// The open-end settings follow as hidden inputs. Each id is a fixed prefix plus the Id, and each
// class has a v-choiceOpenEnd… name plus v-choiceSetting.
WriteAttribute("id", Tuple.Create(" id=\"", 3465), Tuple.Create("\"", 3488), 
            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 3470), Tuple.Create<System.Object, System.Int32>("choiceOeWidth", 3470), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 3483), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                               , 3483), false)
);

// Hidden type, so these settings are never shown directly.
WriteLiteral(" type=\"hidden\"");

// Class marking the width setting.
WriteLiteral(" class=\"v-choiceOpenEndWidth v-choiceSetting\"");

// Width is written as-is. If it is null, WriteAttribute drops the value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 3548), Tuple.Create("\"", 3576), 
            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                        Tuple.Create(Tuple.Create("", 3556), Tuple.Create<System.Object, System.Int32>(choice.OpenEndWidth
            
            #line default
            #line hidden
, 3556), false)
);

// Closes the width input and opens the height input.
WriteLiteral(" />\r\n                <input");

// Height input id is "choiceOEHeight" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 3604), Tuple.Create("\"", 3628), 
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 3609), Tuple.Create<System.Object, System.Int32>("choiceOEHeight", 3609), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 3623), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                               , 3623), false)
);

// Hidden input for the height.
WriteLiteral(" type=\"hidden\"");

// Class marking the height setting.
WriteLiteral(" class=\"v-choiceOpenEndHeight v-choiceSetting\"");

// Height, handled the same way as width.
WriteAttribute("value", Tuple.Create(" value=\"", 3689), Tuple.Create("\"", 3718), 
            
            #line 44 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                         Tuple.Create(Tuple.Create("", 3697), Tuple.Create<System.Object, System.Int32>(choice.OpenEndHeight
            
            #line default
            #line hidden
, 3697), false)
);

// Closes the height input and opens the minimum-length input.
WriteLiteral(" />\r\n                <input");

// Minimum-length input id is "choiceOEMinLength" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 3746), Tuple.Create("\"", 3773), 
            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 3751), Tuple.Create<System.Object, System.Int32>("choiceOEMinLength", 3751), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 3768), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                            , 3768), false)
);

// Hidden input for the minimum length.
WriteLiteral(" type=\"hidden\"");

// The minimum and maximum length inputs also carry v-validatePositiveInt, unlike the other hidden
// settings.
WriteLiteral(" class=\"v-choiceOpenEndMinLength v-choiceSetting v-validatePositiveInt\"");

// Minimum length of the open-end answer.
WriteAttribute("value", Tuple.Create(" value=\"", 3859), Tuple.Create("\"", 3891), 
            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                  Tuple.Create(Tuple.Create("", 3867), Tuple.Create<System.Object, System.Int32>(choice.OpenEndMinLength
            
            #line default
            #line hidden
, 3867), false)
);

// Closes the minimum-length input and opens the maximum-length input.
WriteLiteral(" />\r\n                <input");

// Maximum-length input id is "choiceOEMaxLength" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 3919), Tuple.Create("\"", 3946), 
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 3924), Tuple.Create<System.Object, System.Int32>("choiceOEMaxLength", 3924), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 3941), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                            , 3941), false)
);

// Hidden input for the maximum length.
WriteLiteral(" type=\"hidden\"");

// Also carries v-validatePositiveInt, like the minimum.
WriteLiteral(" class=\"v-choiceOpenEndMaxLength v-choiceSetting v-validatePositiveInt\"");

// Maximum length of the open-end answer.
WriteAttribute("value", Tuple.Create(" value=\"", 4032), Tuple.Create("\"", 4064), 
            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                  Tuple.Create(Tuple.Create("", 4040), Tuple.Create<System.Object, System.Int32>(choice.OpenEndMaxLength
            
            #line default
            #line hidden
, 4040), false)
);

// Closes the maximum-length input and opens the display-when-selected input.
WriteLiteral(" />\r\n                <input");

// Display-when-selected input id is "choiceOEDisplay" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 4092), Tuple.Create("\"", 4117), 
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 4097), Tuple.Create<System.Object, System.Int32>("choiceOEDisplay", 4097), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 4112), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                  , 4112), false)
);

// Hidden input for the display-when-selected flag.
WriteLiteral(" type=\"hidden\"");

// Class marking the display-when-selected setting.
WriteLiteral(" class=\"v-choiceOpenEndDisplayWhenSelected v-choiceSetting\"");

// bool.ToString gives "True" or "False", and ToLower turns that into "true" or "false". When no
// value is set, the fallback string is written, which reads as false.
WriteAttribute("value", Tuple.Create(" value=\"", 4191), Tuple.Create("\"", 4318), 
            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                              Tuple.Create(Tuple.Create("", 4199), Tuple.Create<System.Object, System.Int32>(choice.OpenEndDisplayWhenSelected.HasValue ? choice.OpenEndDisplayWhenSelected.Value.ToString().ToLower() : " false", 4199), false)
);

// Closes the display-when-selected input and opens the enforce input.
WriteLiteral(" />\r\n                <input");

// Enforce input id is "choiceOEEnforce" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 4346), Tuple.Create("\"", 4371), 
            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 4351), Tuple.Create<System.Object, System.Int32>("choiceOEEnforce", 4351), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 4366), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                 , 4366), false)
);

// Hidden input for the enforce flag.
WriteLiteral(" type=\"hidden\"");

// Class marking the enforce setting.
WriteLiteral(" class=\"v-choiceEnforceOpenEnd v-choiceSetting\"");

// Same lowercasing as above, but a missing value falls back to the true string, so enforcement
// defaults on while display-when-selected defaults off.
WriteAttribute("value", Tuple.Create(" value=\"", 4433), Tuple.Create("\"", 4535), 
            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                      Tuple.Create(Tuple.Create("", 4441), Tuple.Create<System.Object, System.Int32>(choice.EnforceOpenEnd.HasValue ? choice.EnforceOpenEnd.Value.ToString().ToLower() : " true", 4441), false)
);

// Closes the enforce input and opens the lines input.
WriteLiteral(" />\r\n                <input");

// Lines input id is "choiceOeLines" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 4563), Tuple.Create("\"", 4586), 
            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 4568), Tuple.Create<System.Object, System.Int32>("choiceOeLines", 4568), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 4581), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                           , 4581), false)
);

// Hidden input for the line count.
WriteLiteral(" type=\"hidden\"");

// Class marking the lines setting.
WriteLiteral(" class=\"v-choiceOpenEndLines v-choiceSetting\"");

// A missing line count becomes 2, for example null gives 2 and 5 gives 5. The boxed int is never
// null, so this attribute is always written.
WriteAttribute("value", Tuple.Create(" value=\"", 4646), Tuple.Create("\"", 4681), 
            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                            Tuple.Create(Tuple.Create("", 4654), Tuple.Create<System.Object, System.Int32>(choice.OpenEndLines.HasValue ? choice.OpenEndLines.GetValueOrDefault() : 2, 4654), false)
);

// Closes the lines input and opens the size input.
WriteLiteral(" />\r\n                <input");

// Size input id is "choiceOESize" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 4709), Tuple.Create("\"", 4731), 
            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 4714), Tuple.Create<System.Object, System.Int32>("choiceOESize", 4714), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 4726), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                           , 4726), false)
);

// Hidden input for the size.
WriteLiteral(" type=\"hidden\"");

// Class marking the size setting.
WriteLiteral(" class=\"v-choiceOpenEndSize v-choiceSetting\"");

// Size is written as-is, with the same null handling as width.
WriteAttribute("value", Tuple.Create(" value=\"", 4790), Tuple.Create("\"", 4817), 
            
            #line 50 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                Tuple.Create(Tuple.Create("", 4798), Tuple.Create<System.Object, System.Int32>(choice.OpenEndSize
            
            #line default
            #line hidden
, 4798), false)
);

// Closes the settings block and the open-end cell, then opens the default cell.
WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n    </td>\r\n    <td");

// Cell for the default-choice checkbox.
WriteLiteral(" class=\"choice-default choice-standard\"");

WriteLiteral(">\r\n        <input");

// Default checkbox id is "choiceDefault" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 4933), Tuple.Create("\"", 4956), 
            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 4938), Tuple.Create<System.Object, System.Int32>("choiceDefault", 4938), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 4951), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                          , 4951), false)
);

// Checkbox type for the default flag.
WriteLiteral(" type=\"checkbox\"");

// Class list for the default checkbox.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-defaultChoice\"");

// Space before the checked flag.
WriteLiteral(" ");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                            // Checked when the choice is selected by default.
                                                                                                            Write(choice.Default ? "checked" : "");

            
            #line default
            #line hidden
// Space before the disabled flag.
WriteLiteral(" ");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                                 // Disabled on header rows, like the code input and
                                                                                                                                 // open-end control.
                                                                                                                                 Write(Model.Header ? "disabled" : "");

            
            #line default
            #line hidden
// Closes the default checkbox and cell and opens the visible cell.
WriteLiteral("/>\r\n    </td>\r\n    <td");

// Cell for the visible checkbox.
WriteLiteral(" class=\"choice-visible choice-standard\"");

WriteLiteral(">\r\n        <input");

// Visible checkbox id is "choiceVisible" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 5175), Tuple.Create("\"", 5198), 
            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 5180), Tuple.Create<System.Object, System.Int32>("choiceVisible", 5180), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 5193), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                          , 5193), false)
);

// Checkbox type for the visible flag.
WriteLiteral(" type=\"checkbox\"");

// Class list for the visible checkbox.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-visibleChoice\"");

// Space before the checked flag.
WriteLiteral(" ");

            
            #line 56 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                           // Checked from choice.Visible. No disabled flag is
                                                                                                           // written here, so this box stays editable on header
                                                                                                           // rows.
                                                                                                           Write(choice.Visible ? "checked" : "");

            
            #line default
            #line hidden
// Closes the visible checkbox and cell and opens the exclusive cell.
WriteLiteral(" />\r\n    </td>\r\n    <td");

// Cell for the exclusive checkbox.
WriteLiteral(" class=\"choice-exclusive choice-standard\"");

WriteLiteral(">\r\n        <input");

// Exclusive checkbox id is "choiceExclusive" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 5386), Tuple.Create("\"", 5411), 
            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 5391), Tuple.Create<System.Object, System.Int32>("choiceExclusive", 5391), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 5406), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                              , 5406), false)
);

// Checkbox type for the exclusive flag.
WriteLiteral(" type=\"checkbox\"");

// Class list for the exclusive checkbox.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-exclusiveChoice\"");

// Space before the checked flag.
WriteLiteral(" ");

            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                 // Checked from choice.Exclusive.
                                                                                                                 Write(choice.Exclusive ? "checked" : "");

            
            #line default
            #line hidden
// Space before the disabled flag.
WriteLiteral(" ");

            
            #line 58 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                                                // Disabled on header rows.
                                                                                                                                                Write(Model.Header ? "disabled" : "");

            
            #line default
            #line hidden
// Closes the exclusive checkbox and cell and opens the fixed cell.
WriteLiteral("/>\r\n    </td>\r\n    <td");

// Cell for the fixed checkbox.
WriteLiteral(" class=\"choice-fixed choice-standard\"");

WriteLiteral(">\r\n        <input");

// Fixed checkbox id is "choiceFixed" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 5632), Tuple.Create("\"", 5653), 
            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 5637), Tuple.Create<System.Object, System.Int32>("choiceFixed", 5637), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 5648), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                          , 5648), false)
);

// Checkbox type for the fixed flag.
WriteLiteral(" type=\"checkbox\"");

// Class list for the fixed checkbox.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-fixedChoice\"");

// Space before the checked flag.
WriteLiteral(" ");

            
            #line 60 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                          // Checked from choice.Fixed. Like Visible, it has no
                                                                                                          // header-based disabled flag.
                                                                                                          Write(choice.Fixed ? "checked" : "");

            
            #line default
            #line hidden
// Closes the fixed checkbox and cell and opens the header cell.
WriteLiteral("/>\r\n    </td>\r\n    <td");

// Cell for the header checkbox.
WriteLiteral(" class=\"choice-header choice-standard\"");

WriteLiteral(">\r\n        <input");

// Header checkbox id is "choiceHeader" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 5833), Tuple.Create("\"", 5855), 
            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                   Tuple.Create(Tuple.Create("", 5838), Tuple.Create<System.Object, System.Int32>("choiceHeader", 5838), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 5850), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                          , 5850), false)
);

// Checkbox type for the header flag.
WriteLiteral(" type=\"checkbox\"");

// Class list for the header checkbox.
WriteLiteral(" class=\"lockOnReadOnly v-choiceSetting v-headerChoice\"");

// Space before the checked flag.
WriteLiteral(" ");

            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                           // Reflects Model.Header, not a property of the
                                                                                                           // choice. It is the same flag that disables the
                                                                                                           // other inputs, so a header row shows this box
                                                                                                           // checked with those inputs disabled.
                                                                                                           Write(Model.Header ? "checked" : "");

            
            #line default
            #line hidden
// Closes the header checkbox and cell and opens the image cell.
WriteLiteral(" />\r\n    </td>\r\n    <td");

// Cell for the image selector.
WriteLiteral(" class=\"choice-image\"");

WriteLiteral(">\r\n        <div");

// Wraps the image URL input.
WriteLiteral(" class=\"compactImageSelector\"");

WriteLiteral(">\r\n            <div");

// Holds the URL text box.
WriteLiteral(" class=\"imageUrlDivision\"");

WriteLiteral(">\r\n                <input");

// Image input id is "choiceImage" plus the Id.
WriteAttribute("id", Tuple.Create(" id=\"", 6116), Tuple.Create("\"", 6137), 
            
            #line 66 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                      Tuple.Create(Tuple.Create("", 6121), Tuple.Create<System.Object, System.Int32>("choiceImage", 6121), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 6132), Tuple.Create<System.Object, System.Int32>(choiceId
            
            #line 66 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                            , 6132), false)
);

// Plain text input for the image URL.
WriteLiteral(" type=\"text\"");

// Uses v-translatableChoiceSetting, not v-choiceSetting, marking the image URL as a per-language
// setting. The class string is split across two literals joined with +.
WriteLiteral(" class=\"imageSelector lockOnReadOnly v-translatableChoiceSetting v-choiceImag" +
"eUrl\"");

// The setting name here matches the "ImageUrl" key passed to the lookups below.
WriteLiteral(" data-settingname=\"ImageUrl\"");

// The value prefix includes a line break and indentation before value=. The URL is fetched for
// Model.Language, so the box shows the image for the language being edited.
WriteAttribute("value", Tuple.Create("\r\n                    value=\"", 6260), Tuple.Create("\"", 6393), 
            
            #line 67 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                      Tuple.Create(Tuple.Create("", 6289), Tuple.Create<System.Object, System.Int32>(QuestionnaireHelpers.GetChoiceTranslatableSetting(choice, "ImageUrl", Model.Language), 6289), false)
            
            #line default
            #line hidden
);

// The title repeats the same lookup, so hovering shows the full URL even when the box is too
// narrow.
WriteAttribute("title", Tuple.Create(" title=\"", 6394), Tuple.Create("\"", 6506), 
            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
             Tuple.Create(Tuple.Create("", 6402), Tuple.Create<System.Object, System.Int32>(QuestionnaireHelpers.GetChoiceTranslatableSetting(choice, "ImageUrl", Model.Language), 6402), false)
            
            #line default
            #line hidden
);

// Closes the image input, its wrappers and cell, then opens the color cell.
WriteLiteral(" />\r\n            </div>            \r\n        </div>\r\n    </td>\r\n    <td");

// Cell for the color picker.
WriteLiteral(" class=\"choice-color v-choiceColorColumn\"");

// Line break inside the color cell.
WriteLiteral(">\r\n");

// Indentation before the color picker.
WriteLiteral("        ");

            
            #line 74 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
   // The picker gets the id "choiceColor" plus the Id and the choice's Color setting as a string.
   // The anonymous object supplies extra attributes, and @class lets the reserved word class be
   // used as a property name.
   Write(InputHelpers.ColorPicker(Html, $"choiceColor{choiceId}", QuestionnaireHelpers.GetChoiceSetting(choice, "Color").ToString(), new { @class = "v-choiceSetting", Tag = "Color" }));

            
            #line default
            #line hidden
// Closes the color cell.
WriteLiteral("\r\n    </td>\r\n");

            
            #line 76 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
     // The logic cell is written only when the model supports choice logic. Without it, the row
     // has one cell fewer, so all rows in one table need the same setting to stay aligned.
     if(Model.SupportChoiceLogic)
    {

            
            #line default
            #line hidden
// Opens the logic cell.
WriteLiteral("    <td");

// Class for the logic cell.
WriteLiteral(" class=\"choice-logic\"");

// Opens the logic icon span.
WriteLiteral("> \r\n        <span");

// A choice without logic gets "fa fa-eye skip"; one with logic gets "fa fa-eye". For example,
// hasLogic false gives "fa fa-eye skip lockOnReadOnly  h-choiceLogic v-itemOption". Here the parts
// after the first are fixed literals.
WriteAttribute("class", Tuple.Create(" class=\"", 6932), Tuple.Create("\"", 7028), 
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
           Tuple.Create(Tuple.Create("", 6940), Tuple.Create<System.Object, System.Int32>(!hasLogic ? "fa fa-eye skip" : "fa fa-eye", 6940), false)
, Tuple.Create(Tuple.Create(" ", 6985), Tuple.Create("lockOnReadOnly", 6986), true)
, Tuple.Create(Tuple.Create("  ", 7000), Tuple.Create("h-choiceLogic", 7002), true)
, Tuple.Create(Tuple.Create(" ", 7015), Tuple.Create("v-itemOption", 7016), true)
);

// Localized tooltip for the logic icon.
WriteAttribute("title", Tuple.Create(" title=\"", 7029), Tuple.Create("\"", 7064), 
            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                             Tuple.Create(Tuple.Create("", 7037), Tuple.Create<System.Object, System.Int32>(Labels.EditLogic, 7037), false)
            
            #line default
            #line hidden
);

// Opens the data-haslogic attribute.
WriteLiteral(" data-haslogic=\"");

            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                                                // bool.ToString gives "True" or "False", so ToLower
                                                                                                                                // is needed to emit "true" or "false", matching how
                                                                                                                                // the open-end flags are written.
                                                                                                                                Write(hasLogic.ToString().ToLower());

            
            #line default
            #line hidden
// Closes the data-haslogic attribute quote.
WriteLiteral("\"");

// Closes the logic span and cell.
WriteLiteral("></span>\r\n    </td>\r\n");

            
            #line 80 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
    }

            
            #line default
            #line hidden
// Opens the cell of row actions.
WriteLiteral("    <td");

// Class for the actions cell.
WriteLiteral(" class=\"choice-edition-column-buttons\"");

// Opens the move-up icon span.
WriteLiteral(">        \r\n        <span");

// The move-up icon, like the move-down and delete icons after it, carries no choice id. Each
// action can only be tied to its row through the surrounding row element.
WriteLiteral(" class=\"fa fa-caret-up lockOnReadOnly h-moveRowUp v-itemOption\"");

// Localized tooltip for moving the row up.
WriteAttribute("title", Tuple.Create(" title=\"", 7272), Tuple.Create("\"", 7304), 
            
            #line 81 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                         Tuple.Create(Tuple.Create("", 7280), Tuple.Create<System.Object, System.Int32>(Labels.MoveUp, 7280), false)
            
            #line default
            #line hidden
);

// Closes the move-up icon and opens the move-down icon.
WriteLiteral("></span>\r\n        <span");

// Icon for moving the row down.
WriteLiteral(" class=\"fa fa-caret-down lockOnReadOnly h-moveRowDown v-itemOption\"");

// Localized tooltip for moving the row down.
WriteAttribute("title", Tuple.Create(" title=\"", 7395), Tuple.Create("\"", 7429), 
            
            #line 82 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                                   Tuple.Create(Tuple.Create("", 7403), Tuple.Create<System.Object, System.Int32>(Labels.MoveDown, 7403), false)
            
            #line default
            #line hidden
);

// Closes the move-down icon and opens the delete icon.
WriteLiteral("></span>\r\n        <span");

// Icon for deleting the row.
WriteLiteral(" class=\"fa fa-times lockOnReadOnly h-deleteRow v-itemOption \"");

// Localized tooltip for deleting the row.
WriteAttribute("title", Tuple.Create(" title=\"", 7514), Tuple.Create("\"", 7546), 
            
            #line 83 "..\..\Areas\Survey\Views\Questionnaire\Controls\_ChoiceListRow.cshtml"
                                                                                           Tuple.Create(Tuple.Create("", 7522), Tuple.Create<System.Object, System.Int32>(Labels.Delete, 7522), false)
            
            #line default
            #line hidden
);

// Closes the last cell and the row, with no trailing line break, so the next output continues
// right after the row.
WriteLiteral("></span>\r\n    </td>\r\n</tr>");

        }
    }
}
#line hidden
#pragma warning restore 1591
