/*
 * Renders the HTML for a ranking question's advanced settings editor from a RankingAdvanceEditor
 * model. Execute writes fixed markup and model values in one pass, top to bottom, so the order of
 * the writes is the order of the elements in the page. Three model flags pick which blocks appear:
 * UseS2 hides the width, height, color and label position controls, IsDragAndDrop adds the two
 * color pickers, and IsNumeric adds the header editors. Each editable value is tagged with a
 * data-name and a v-setting or v-translatableSetting class, and the fragment always ends with the
 * EliminateIf partial.
 */
namespace ASP
{
    using System;
    using System.Web.Mvc.Html;
    using A4Survey.Helpers;
    
    /// <summary>
    /// View page typed to RankingAdvanceEditor, so Model inside Execute has that type and every
    /// property read below comes from it.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__RankingAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.RankingAdvanceEditor>
    {
        /// <summary>
        /// Holds no state of its own, so there is nothing to initialize here and all rendering
        /// happens in Execute.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__RankingAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Casts the request's application instance to global_asax; the cast throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Builds the whole fragment with sequential WriteLiteral and Write calls; moving a call
        /// moves its markup, and splitting a call between opening and closing tags would break the
        /// nesting.
        /// </summary>
        public override void Execute()
        {
// Opens the outer QuestionDivision container; it stays open until the last literal in this method
// closes it.
WriteLiteral("<div");

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
         // Write HTML-encodes plain strings, so the localized label text is emitted as text rather
         // than as markup.
         Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                                                                                                  // The stored custom error message goes inside the
                                                                                                                                  // rich-edit div; its data-name is customErrorMessage
                                                                                                                                  // with a lowercase first letter, unlike the
                                                                                                                                  // PascalCase data-names used for the other settings.
                                                                                                                                  Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
    
            
            #line default
            #line hidden
            
            #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
     // Width and height controls render only when UseS2 is false; with UseS2 true both dimension
     // blocks are left out entirely.
     if (!Model.UseS2)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container v-dimensionSelectorContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                         // The same width control gets a different label for numeric rankings,
                         // InputWidth instead of Width.
                         Write(Model.IsNumeric ? Resources.Labels.InputWidth : Resources.Labels.Width);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

// The visible box shows only the number, taken from WidthValueNoUnit, and carries the
// v-validatePositiveInt class; the full value with its unit lives in the hidden input further
// down.
WriteLiteral(" class=\"v-dimensionSelector v-widthSelector v-validatePositiveInt\"");

WriteAttribute("value", Tuple.Create(" value=\"", 691), Tuple.Create("\"", 722)
            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 699), Tuple.Create<System.Object, System.Int32>(Model.WidthValueNoUnit
            
            #line default
            #line hidden
, 699), false)
);

WriteLiteral(" />\r\n            <select");

// The unit list offers a single option, px, already selected, so pixels is the only unit this
// markup lets the user pick.
WriteLiteral(" class=\"v-dimensionTypeSelector\"");

WriteLiteral(">\r\n                <option");

WriteLiteral(" value=\"px\"");

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">px</option>\r\n            </select>\r\n            <input");

WriteLiteral(" type=\"hidden\"");

// The hidden input tagged data-name Width with class v-setting carries WidthValue, the form that
// includes the unit, next to the unitless visible box.
WriteLiteral(" data-name=\"Width\"");

WriteLiteral(" class=\"v-setting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 941), Tuple.Create("\"", 966)
            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 949), Tuple.Create<System.Object, System.Int32>(Model.WidthValue
            
            #line default
            #line hidden
, 949), false)
);

WriteLiteral(" />\r\n        </div>\r\n");

            
            #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
        
            
            #line default
            #line hidden
// Height block mirrors the width block: visible unitless box, fixed px unit list, hidden full
// value.
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container v-dimensionSelectorContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                         // As with width, numeric rankings see InputHeight and others see Height.
                         Write(Model.IsNumeric ? Resources.Labels.InputHeight : Resources.Labels.Height);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-dimensionSelector v-heightSelector v-validatePositiveInt\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1274), Tuple.Create("\"", 1306)
            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1282), Tuple.Create<System.Object, System.Int32>(Model.HeightValueNoUnit
            
            #line default
            #line hidden
, 1282), false)
);

WriteLiteral(" />\r\n            <select");

WriteLiteral(" class=\"v-dimensionTypeSelector\"");

WriteLiteral(">\r\n                <option");

WriteLiteral(" value=\"px\"");

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">px</option>\r\n            </select>\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" data-name=\"Height\"");

WriteLiteral(" class=\"v-setting\"");

// Hidden Height setting holds HeightValue, while the visible box above shows HeightValueNoUnit.
WriteAttribute("value", Tuple.Create(" value=\"", 1526), Tuple.Create("\"", 1552)
            
            #line 23 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1534), Tuple.Create<System.Object, System.Int32>(Model.HeightValue
            
            #line default
            #line hidden
, 1534), false)
);

WriteLiteral(" />\r\n        </div>\r\n");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 27 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
    
            
            #line default
            #line hidden
            
            #line 27 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
     // Both color pickers need UseS2 false and IsDragAndDrop true; for example UseS2 false with
     // IsDragAndDrop false shows the dimension blocks but no colors, and UseS2 true shows neither
     // regardless of IsDragAndDrop.
     if (!Model.UseS2 && Model.IsDragAndDrop)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                         Write(Resources.Labels.ChoiceListColor);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 31 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
           // ColorPickerFor comes from the A4Survey.Helpers namespace imported above; it is given
           // class v-setting and data_name ChoiceListColor, the same class and name pairing the
           // hidden width and height inputs use.
           Write(Html.ColorPickerFor(x => x.ChoiceListColor, new { @class = "v-setting", data_name = "ChoiceListColor" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
        
            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                         Write(Resources.Labels.AnswerListColor);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
           // Answer list color uses the same helper and attribute pattern as the choice list
           // color, bound to AnswerListColor.
           Write(Html.ColorPickerFor(x => x.AnswerListColor, new { @class = "v-setting", data_name = "AnswerListColor" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
    
            
            #line default
            #line hidden
            
            #line 40 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
     // Numeric rankings get two rich-text header editors, and the label position selector when
     // UseS2 is also false; non-numeric rankings get none of these.
     if (Model.IsNumeric)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 42 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                         Write(Resources.Labels.AnswersHeader);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" id=\"AnswersHeader\"");

WriteLiteral(" data-name=\"AnswersHeader\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                                                                                                 // AnswersHeader is written the same way as the
                                                                                                                                 // custom error message, inside a div marked
                                                                                                                                 // v-translatableSetting and v-qeRichEditText.
                                                                                                                                 Write(Model.AnswersHeader);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n");

            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
        
            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                         Write(Resources.Labels.LabelsHeader);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" id=\"LabelsHeader\"");

WriteLiteral(" data-name=\"LabelsHeader\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                                                                                                // LabelsHeader follows the same pattern with its own
                                                                                                                                // id and data-name.
                                                                                                                                Write(Model.LabelsHeader);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n");

            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
        
            
            #line default
            #line hidden
            
            #line 49 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
         // Nested inside the IsNumeric block, so the position selector needs IsNumeric true and
         // UseS2 false; for example IsNumeric true with UseS2 true shows both headers but no
         // selector.
         if (!Model.UseS2)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container clearfix\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 51 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                             Write(Resources.Labels.LabelsPosition);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                    <select");

WriteLiteral(" data-name=\"LabelsPosition\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                        <option");

WriteLiteral(" value=\"Left\"");

WriteLiteral(" ");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                       // The comparison is an exact, case-sensitive string
                                                       // match, so a LabelsPosition of "left" or null
                                                       // matches neither option and no selected marker is
                                                       // written for either.
                                                       Write(Model.LabelsPosition == "Left" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                                                                                                                   // Option values stay fixed as Left and Right while
                                                                                                                                                   // the visible text comes from localized resources,
                                                                                                                                                   // so the stored setting does not depend on the
                                                                                                                                                   // display language.
                                                                                                                                                   Write(Resources.Labels.Left);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                        <option");

WriteLiteral(" value=\"Right\"");

WriteLiteral(" ");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                        // Same check as the Left option, against "Right"; at
                                                        // most one of the two comparisons can be true for a
                                                        // given value.
                                                        Write(Model.LabelsPosition == "Right" ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
                                                                                                                                                    Write(Resources.Labels.Right);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                    </select>\r\n                </div>\r\n            </div>\r" +
"\n");

            
            #line 59 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
        }

            
            #line default
            #line hidden
            
            #line 59 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
// The option section appears for every combination of flags, unlike the conditional blocks above.
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
        
            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 62 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_RankingAdvanceEditor.cshtml"
   // Renders the Controls/_EliminateIf partial with Model.EliminateIf as its model and writes its
   // output at this point inside the option section.
   Write(Html.Partial("Controls/_EliminateIf", Model.EliminateIf));

            
            #line default
            #line hidden
// Closes the option section and then the outer QuestionDivision container opened at the start,
// followed by trailing line breaks.
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
