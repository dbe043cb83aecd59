/*
 * Renders the advanced-settings form for a slider question as an HTML fragment, driven by a
 * SliderQuestionAdvanceModel. Execute writes the markup from top to bottom: WriteLiteral emits
 * fixed text, while Write and WriteAttribute emit model values and resource labels, so the output
 * follows statement order exactly. The model's UseS2 flag switches between two variants of the
 * form. Without it, the form shows a current-value placement select, a select-value label, a
 * Hidden cursor option and a hide-cursor checkbox. With it, the form shows grid-line settings and
 * reset-button options. Each editable control carries a data-name that names its setting and a
 * marker class such as v-setting or v-translatableSetting.
 */
namespace ASP
{
    using System;
    using System.Web.Mvc.Html;
    using A4Survey.Areas.Survey.Models;
    using Evsano.API.Enums;
    
    
    /// <summary>
    /// A view page typed to SliderQuestionAdvanceModel, so Model in Execute has that type. No
    /// branch checks Model for null, so a null model throws a NullReferenceException at the first
    /// Model access, the short text, after the opening markup has already been written.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__SliderAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.SliderQuestionAdvanceModel>
    {
        /// <summary>
        /// Sets no state; all of the page's output comes from Execute.
        /// </summary>
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__SliderAdvanceEditor_cshtml()
        {
        }
        /// <summary>
        /// Gives typed access to the running application object as global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws an InvalidCastException if Context.ApplicationInstance
                // is not a global_asax instance.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole form into the page output in one pass. Its blocks are either always
        /// shown, shown only when Model.UseS2 is true, or shown only when it is false. The
        /// always-shown blocks are short text, custom error message, no-answer settings and cursor
        /// position.
        /// </summary>
        public override void Execute()
        {
            // Opens the outer QuestionDivision div, which the last literal in this method closes.
            // Every conditional block in between must leave its own tags balanced, or the closing
            // tag would end the wrong element.
            WriteLiteral("    <div");
            
            #line 1 ""
WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 3 ""
            // Label captions come from the Resources.Labels resource class, not from the model;
            // only the editable contents below come from Model.
            Write(Resources.Labels.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" data-name=\"shortText\"");

// The short text is marked v-setting, while the custom error message, no-answer label and
// select-value label are marked v-translatableSetting. This markup is the only place the shown
// code sets that difference.
WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 4 ""
            // Puts the stored short text inside the editable div, so the element opens showing the
            // current value.
            Write(Model.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 7 ""
            Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

// Apart from the outer QuestionDivision div, this is the only element that carries an id as well
// as a data-name.
WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 8 ""
            Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n");

            
            #line 10 ""
             // First UseS2 split: the show-current-value select is written only when UseS2 is
             // false.
             if (!Model.UseS2)
            {

            
            #line default
            #line hidden
WriteLiteral("            <div>\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 13 ""
                    Write(Resources.Labels.ShowCurrentValue);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"formControl\"");

WriteLiteral(">\r\n                        <select");

WriteLiteral(" data-name=\"ShowCurrentValue\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                            <option");

// Each option's value is a fixed string. The check written after it compares
// Model.ShowCurrentValue with that same string using string ==, which is ordinal and
// case-sensitive.
WriteAttribute("value", Tuple.Create(" value=\"", 1041), Tuple.Create("\"", 1112)
, Tuple.Create(Tuple.Create("", 1049), Tuple.Create<System.Object, System.Int32>("No".ToString()
, 1049), false)
);

WriteLiteral(" ");

            
            #line 15 ""
// Adds the selected attribute only to the option whose value equals ShowCurrentValue. For example,
// "Right" selects only the Right option. A value of "right" or null matches none, and the browser
// then shows the first option, No.
Write(Model.ShowCurrentValue == @"No".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 15 ""
                                                                                                                   Write(Resources.Labels.No);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1311), Tuple.Create("\"", 1384)
, Tuple.Create(Tuple.Create("", 1319), Tuple.Create<System.Object, System.Int32>("Left".ToString()
, 1319), false)
);

WriteLiteral(" ");

            
            #line 16 ""
Write(Model.ShowCurrentValue == @"Left".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 16 ""
                                                                                                                     Write(Resources.Labels.Left);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1587), Tuple.Create("\"", 1661)
, Tuple.Create(Tuple.Create("", 1595), Tuple.Create<System.Object, System.Int32>("Right".ToString()
, 1595), false)
);

WriteLiteral(" ");

            
            #line 17 ""
Write(Model.ShowCurrentValue == @"Right".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 17 ""
                                                                                                                       Write(Resources.Labels.Right);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1866), Tuple.Create("\"", 1938)
, Tuple.Create(Tuple.Create("", 1874), Tuple.Create<System.Object, System.Int32>("Top".ToString()
, 1874), false)
);

WriteLiteral(" ");

            
            #line 18 ""
Write(Model.ShowCurrentValue == @"Top".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 18 ""
                                                                                                                   Write(Resources.Labels.Top);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2139), Tuple.Create("\"", 2214)
, Tuple.Create(Tuple.Create("", 2147), Tuple.Create<System.Object, System.Int32>("Bottom".ToString()
, 2147), false)
);

WriteLiteral(" ");

            
            #line 19 ""
Write(Model.ShowCurrentValue == @"Bottom".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 19 ""
                                                                                                                       Write(Resources.Labels.Bottom);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

// The Follow* values are paired with the FollowCursor* labels. The stored value and the label key
// differ, so renaming one does not rename the other, and the value string must stay equal to what
// ShowCurrentValue holds.
WriteAttribute("value", Tuple.Create(" value=\"", 2421), Tuple.Create("\"", 2501)
, Tuple.Create(Tuple.Create("", 2429), Tuple.Create<System.Object, System.Int32>("FollowLeft".ToString()
, 2429), false)
);

WriteLiteral(" ");

            
            #line 20 ""
Write(Model.ShowCurrentValue == @"FollowLeft".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 20 ""
                                                                                                                           Write(Resources.Labels.FollowCursorLeft);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 2723), Tuple.Create("\"", 2804)
, Tuple.Create(Tuple.Create("", 2731), Tuple.Create<System.Object, System.Int32>("FollowRight".ToString()
, 2731), false)
);

WriteLiteral(" ");

            
            #line 21 ""
Write(Model.ShowCurrentValue == @"FollowRight".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 21 ""
                                                                                                                           Write(Resources.Labels.FollowCursorRight);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3028), Tuple.Create("\"", 3107)
, Tuple.Create(Tuple.Create("", 3036), Tuple.Create<System.Object, System.Int32>("FollowTop".ToString()
, 3036), false)
);

WriteLiteral(" ");

            
            #line 22 ""
Write(Model.ShowCurrentValue == @"FollowTop".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 22 ""
                                                                                                                         Write(Resources.Labels.FollowCursorTop);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 3327), Tuple.Create("\"", 3409)
, Tuple.Create(Tuple.Create("", 3335), Tuple.Create<System.Object, System.Int32>("FollowBottom".ToString()
, 3335), false)
);

WriteLiteral(" ");

            
            #line 23 ""
Write(Model.ShowCurrentValue == @"FollowBottom".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 23 ""
                                                                                                                             Write(Resources.Labels.FollowCursorBottom);

            
            #line default
            #line hidden
// Closes the select, its form control and label container, and the wrapping div that this
// UseS2-false branch opened.
WriteLiteral("</option>\r\n                        </select>\r\n                    </div>\r\n   " +
"             </div>\r\n            </div>\r\n");

            
            #line 28 ""
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 29 ""
              
                // Second UseS2 split: the grid-line checkbox and interval panel are written only
                // when UseS2 is true.
                if (Model.UseS2)
                {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 33 ""
                Write(Resources.Labels.DisplayGridLines);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

// The checkbox's setting key is DisplayTicks, although its caption is the DisplayGridLines label.
WriteLiteral(" data-name=\"DisplayTicks\"");

WriteLiteral(" class=\"v-setting v-displayTicks\"");

WriteLiteral(" ");

            
            #line 34 ""
                                                                                                          // Writes checked="checked" when Model.DisplayTicks
                                                                                                          // is true and nothing otherwise, so the checkbox
                                                                                                          // starts in the model's state.
                                                                                                          Write(Model.DisplayTicks ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            </div>\r\n");

WriteLiteral("            <div");

// The panel's class is v-displayTicksPanel, plus hidden unless Model.Type is
// VariableType.Continuous and DisplayTicks is true. For example, a Continuous question with
// DisplayTicks false gets hidden. A non-Continuous question gets hidden even when the checkbox is
// checked. The checkbox itself is shown for every type.
WriteAttribute("class", Tuple.Create(" class=\"", 4083), Tuple.Create("\"", 4218)
, Tuple.Create(Tuple.Create("", 4091), Tuple.Create("v-displayTicksPanel", 4091), true)
            
            #line 36 ""
, Tuple.Create(Tuple.Create(" ", 4110), Tuple.Create<System.Object, System.Int32>(Model.Type == VariableType.Continuous && Model.DisplayTicks ? string.Empty : " hidden"
, 4111), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 38 ""
                    Write(Resources.Labels.GridLinesInterval);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"TicksInterval\"");

// The interval input is marked v-validatePositiveFloat. This page writes Model.TicksInterval into
// its value as it stands and does not check it here.
WriteLiteral(" class=\"v-setting v-validatePositiveFloat\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4462), Tuple.Create("\"", 4490)
            
            #line 38 ""
                                                                                                                                                               , Tuple.Create(Tuple.Create("", 4470), Tuple.Create<System.Object, System.Int32>(Model.TicksInterval, 4470), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n");

            
            #line 41 ""
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 43 ""
            Write(Resources.Labels.DisplayNoAnswer);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"DisplayNoAnswer\"");

WriteLiteral(" class=\"v-setting v-displayNoAnswer\"");

WriteLiteral(" ");

            
            #line 44 ""
                                                                         // The no-answer checkbox is written for both
                                                                         // variants and starts checked when
                                                                         // Model.DisplayNoAnswer is true.
                                                                         Write(Model.DisplayNoAnswer ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n        </div>\r\n\r\n        <div");

// The no-answer panel gets the hidden class whenever DisplayNoAnswer is false. Its label and value
// controls are still written with their model values, so they are in the markup even while hidden.
WriteAttribute("class", Tuple.Create(" class=\"", 4866), Tuple.Create("\"", 4941)
, Tuple.Create(Tuple.Create("", 4874), Tuple.Create("v-noAnswerPanel", 4874), true)
            
            #line 46 ""
, Tuple.Create(Tuple.Create(" ", 4889), Tuple.Create<System.Object, System.Int32>(Model.DisplayNoAnswer ? string.Empty: " hidden"
, 4890), false)
);

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 48 ""
                Write(Resources.Labels.NoAnswerLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

// Like the custom error message, the no-answer label is an editable rich-text div marked
// v-translatableSetting rather than a plain input.
WriteLiteral(" data-name=\"NoAnswerLabel\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 49 ""
                Write(Model.NoAnswerLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 53 ""
                Write(Resources.Labels.NoAnswerValue);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"NoAnswerValue\"");

WriteLiteral(" class=\"v-setting\"");

// The no-answer value is a plain text input marked only v-setting. Unlike the grid-line interval,
// it has no validation class, and Model.NoAnswerValue is written as it stands.
WriteAttribute("value", Tuple.Create(" value=\"", 5420), Tuple.Create("\"", 5448)
            
            #line 53 ""
                                                                                          , Tuple.Create(Tuple.Create("", 5428), Tuple.Create<System.Object, System.Int32>(Model.NoAnswerValue, 5428), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n\r\n");

            
            #line 56 ""
          
            // Reset-button options appear only when UseS2 is true. Their markup comes from the
            // Controls/_ResetOptions partial and is inserted at this point in the output.
            if (Model.UseS2)
            {

            
            #line default
            #line hidden
            
            #line 58 ""
       // Builds a ResetButtonModel from DisplayResetButton and ResetButtonText for the partial.
       // Html.Partial returns an MvcHtmlString, which Write outputs without encoding it again.
       Write(Html.Partial("Controls/_ResetOptions", new ResetButtonModel(Model.DisplayResetButton, Model.ResetButtonText)));

            
            #line default
            #line hidden
            
            #line 58 ""
                                                                                                                                    
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 60 ""
              
                // Third UseS2 split: the select-value label is written only when UseS2 is false.
                if (!Model.UseS2)
                {
            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 63 ""
                    Write(Resources.Labels.SelectValueLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" data-name=\"SelectValueLabel\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 64 ""
                    // Writes the stored select-value label into its editable div, like the other
                    // translatable texts.
                    Write(Model.SelectValueLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n");

            
            #line 66 ""
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div>\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 70 ""
                // The cursor-position select is written for both variants. Only the Hidden option
                // depends on UseS2.
                Write(Resources.Labels.CursorPositionWhenNoValue);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"formControl\"");

WriteLiteral(">\r\n                    <select");

WriteLiteral(" data-name=\"CursorPosition\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(">\r\n                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 6301), Tuple.Create("\"", 6371)
, Tuple.Create(Tuple.Create("", 6309), Tuple.Create<System.Object, System.Int32>("Left".ToString()
, 6309), false)
);

WriteLiteral(" ");

            
            #line 72 ""
// The selected option is chosen by comparing the string from Model.GetCursorPositionWhenNoValue()
// with each option value: Left, Middle, Right and, when UseS2 is false, Hidden.
Write(Model.GetCursorPositionWhenNoValue() == @"Left".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 72 ""
                                                                                                           Write(Resources.Labels.Left);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 6581), Tuple.Create("\"", 6653)
, Tuple.Create(Tuple.Create("", 6589), Tuple.Create<System.Object, System.Int32>("Middle".ToString()
, 6589), false)
);

WriteLiteral(" ");

            
            #line 73 ""
Write(Model.GetCursorPositionWhenNoValue() == @"Middle".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 73 ""
                                                                                                             Write(Resources.Labels.Middle);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 6867), Tuple.Create("\"", 6938)
, Tuple.Create(Tuple.Create("", 6875), Tuple.Create<System.Object, System.Int32>("Right".ToString()
, 6875), false)
);

WriteLiteral(" ");

            
            #line 74 ""
Write(Model.GetCursorPositionWhenNoValue() == @"Right".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 74 ""
                                                                                                            Write(Resources.Labels.Right);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 75 ""
                        // Hidden is offered only when UseS2 is false. When UseS2 is true and
                        // GetCursorPositionWhenNoValue returns "Hidden", no option matches, so the
                        // browser shows the first option, Left.
                        if (!Model.UseS2)
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <option");

WriteAttribute("value", Tuple.Create(" value=\"", 7225), Tuple.Create("\"", 7297)
, Tuple.Create(Tuple.Create("", 7233), Tuple.Create<System.Object, System.Int32>("Hidden".ToString()
, 7233), false)
);

WriteLiteral(" ");

            
            #line 77 ""
Write(Model.GetCursorPositionWhenNoValue() == @"Hidden".ToString() ? "selected=\"selected\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 77 ""
                                                                                                             Write(Resources.Labels.Hidden);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 78 ""
                        }
            
            #line default
            #line hidden
WriteLiteral("                    </select>\r\n                </div>\r\n            </div>\r" +
"\n        </div>\r\n\r\n");

            
            #line 83 ""
            // Fourth UseS2 split: the hide-cursor checkbox is written only when UseS2 is false.
            if (!Model.UseS2)
            {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 86 ""
                    Write(Resources.Labels.HideCursor);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"HideCursor\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
            #line 87 ""
                                                                                        // The checkbox starts checked from Model.HideCursor.
                                                                                        // It is marked only v-setting, with no extra class
                                                                                        // like the grid-line and no-answer checkboxes have.
                                                                                        Write(Model.HideCursor ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            </div>\r\n");

            
            #line 89 ""
            }

            
            #line default
            #line hidden
// Closes the outer QuestionDivision div opened at the start of Execute.
WriteLiteral("    </div>\r\n\r\n");

        }
    }
}
