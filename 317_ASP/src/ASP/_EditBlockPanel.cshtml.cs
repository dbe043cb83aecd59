/*
 * Renders the edit panel for one survey block as HTML, writing the markup in document order from
 * the IBlock model. Text and checkbox inputs are filled from block properties, and each carries a
 * v-setting class and a data-name key, while headings and labels come from resource strings. The
 * auto-advance checkbox depends on the questionnaire-wide survey option, so the model's
 * Questionnaire and its SurveyOption must be set before rendering. Three collapsible sections
 * follow: skip logic drawn by a child action, randomization by a partial view given the same
 * model, and looping settings. A footer with cancel and save controls ends the output.
 */
using System;
using System.Web.Mvc.Html;

namespace ASP
{
    /// <summary>
    /// Razor view page typed to IBlock, so Model inside Execute is the block being edited.
    /// </summary>
    public class _Page_Areas_Survey_Views_Questionnaire__EditBlockPanel_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Entities.IBlock>
    {
        public _Page_Areas_Survey_Views_Questionnaire__EditBlockPanel_cshtml() {
        }

        /// <summary>
        /// Casts the running application object to global_asax; if the application is of another
        /// type, the cast throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole panel in one pass, so the order of these calls is the order of the
        /// HTML; moving a call moves its markup.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"content\"");

// The heading holds the localized title plus an icon link tagged h-cancel-btn, the same class the
// footer's cancel control uses.
WriteLiteral(">\r\n    <h3>\r\n");

WriteLiteral("        ");

            
             Write(Resources.Titles.EditBlock);

            
            #line default
            #line hidden
WriteLiteral("\r\n        <a");

WriteLiteral(" class=\"h-cancel-btn\"");

WriteLiteral(" title=\"Cancel\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-times\"");

WriteLiteral("></span></a>\r\n    </h3>\r\n\r\n    <div");

WriteLiteral(" class=\"editor-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"field std-float\"");

WriteLiteral(">\r\n            <label>");

            
             Write(Resources.Labels.BlockName);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            <input");

// WriteAttribute takes the attribute's opening and closing text, then its value pieces, each
// paired with a position number and a flag that is true for literal text; for a block with Id 42
// this writes id="block-name-42".
WriteAttribute("id", Tuple.Create(" id=\"", 383), Tuple.Create("\"", 408)
, Tuple.Create(Tuple.Create("", 388), Tuple.Create("block-name-", 388), true)
            
, Tuple.Create(Tuple.Create("", 399), Tuple.Create<System.Object, System.Int32>(Model.Id
            
            #line default
            #line hidden
, 399), false)
);

WriteLiteral(" class=\"medium h-block-name v-setting\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"name\"");

// The text box starts with the block's current name; later inputs follow the same pattern with
// Description and MaxLoopSize.
WriteAttribute("value", Tuple.Create(" value=\"", 476), Tuple.Create("\"", 495)
            
, Tuple.Create(Tuple.Create("", 484), Tuple.Create<System.Object, System.Int32>(Model.Name
            
            #line default
            #line hidden
, 484), false)
);

WriteLiteral(">\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"field std-float\"");

WriteLiteral(">\r\n            <label>");

            
             Write(Resources.Labels.Description);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n            <input");

// Element ids append Model.Id to a fixed prefix, so several blocks' panels can sit on one page
// without clashing ids.
WriteAttribute("id", Tuple.Create(" id=\"", 632), Tuple.Create("\"", 664)
, Tuple.Create(Tuple.Create("", 637), Tuple.Create("block-description-", 637), true)
            
, Tuple.Create(Tuple.Create("", 655), Tuple.Create<System.Object, System.Int32>(Model.Id
            
            #line default
            #line hidden
, 655), false)
);

WriteLiteral(" class=\"large h-block-description v-setting\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"description\"");

WriteAttribute("value", Tuple.Create("  value=\"", 745), Tuple.Create("\"", 772)
            
, Tuple.Create(Tuple.Create("", 754), Tuple.Create<System.Object, System.Int32>(Model.Description
            
            #line default
            #line hidden
, 754), false)
);

WriteLiteral(">\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <label>\r\n                <input");

// Checkbox for automatic page break after each question, bound to AutoPageBreakAfterQuestion
// through the conditional checked text below.
WriteAttribute("id", Tuple.Create(" id=\"", 866), Tuple.Create("\"", 892)
, Tuple.Create(Tuple.Create("", 871), Tuple.Create("block-break-", 871), true)
            
, Tuple.Create(Tuple.Create("", 883), Tuple.Create<System.Object, System.Int32>(Model.Id
            
            #line default
            #line hidden
, 883), false)
);

WriteLiteral(" class=\"h-auto-page-break v-setting\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"autoPageBreak\"");

WriteLiteral(" value=\"Empty\"");

WriteLiteral(" ");

            
             // Write HTML-encodes strings, but checked="checked" contains only quotes and letters,
             // so the quote marks are escaped as &quot; in an encoded writer; this relies on the
             // view's Write emitting the attribute text as the page expects.
             Write(Model.AutoPageBreakAfterQuestion ? "checked=\"checked\"" : "");

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                ");

            
             Write(Resources.Labels.AutoPageBreak);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </label>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <label>\r\n");

            
             // Both flags read the survey-wide auto-advance mode, cast to SurveyAutoAdvanceModes;
             // if Questionnaire or SurveyOption is null, this line throws NullReferenceException.
             bool isDefaultAutoAdvance        = (Evsano.API.Settings.SurveyAutoAdvanceModes)Model.Questionnaire.SurveyOption.SurveyAutoAdvanceMode == Evsano.API.Settings.SurveyAutoAdvanceModes.ByBlock;
            // ByBlock lets each block choose; Enabled turns auto-advance on for the whole survey
            // regardless of the block.
            bool isAutoAdvance = (Evsano.API.Settings.SurveyAutoAdvanceModes)Model.Questionnaire.SurveyOption.SurveyAutoAdvanceMode == Evsano.API.Settings.SurveyAutoAdvanceModes.Enabled;
            
            #line default
            #line hidden
WriteLiteral("\r\n                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 1548), Tuple.Create("\"", 1581)
, Tuple.Create(Tuple.Create("", 1553), Tuple.Create("block-auto-advance-", 1553), true)
            
, Tuple.Create(Tuple.Create("", 1572), Tuple.Create<System.Object, System.Int32>(Model.Id
            
            #line default
            #line hidden
, 1572), false)
);

WriteLiteral(" class=\"h-auto-page-break v-setting\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"autoAdvance\"");

WriteLiteral(" value=\"Empty\"");

WriteLiteral(" ");

            
             // The box is checked when the survey mode is Enabled, or when the mode is ByBlock and
             // the block's AutoAdvance is true; && binds tighter than ||, so with mode Enabled and
             // AutoAdvance false it is still checked.
             Write(isDefaultAutoAdvance && Model.AutoAdvance || isAutoAdvance ? "checked=\"checked\"" : "");

            
            #line default
            #line hidden
WriteLiteral(" ");

            
             // Unless the mode is ByBlock the checkbox is disabled, so under Enabled it shows
             // checked but cannot be changed, and under any other mode it shows unchecked and
             // locked.
             Write(!isDefaultAutoAdvance ? "disabled=\"disabled\"" : "");

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                ");

            
             Write(Resources.Labels.EnableAutoAdvance);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </label>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <label>\r\n                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 2004), Tuple.Create("\"", 2034)
, Tuple.Create(Tuple.Create("", 2009), Tuple.Create("block-shortcuts-", 2009), true)
            
, Tuple.Create(Tuple.Create("", 2025), Tuple.Create<System.Object, System.Int32>(Model.Id
            
            #line default
            #line hidden
, 2025), false)
);

WriteLiteral(" class=\"h-display-shortcuts v-setting\"");

WriteLiteral(" type=\"checkbox\"");

// Checkbox for DisplayShortcuts, built the same way as the others with an id ending in the block
// id.
WriteLiteral(" data-name=\"displayShortcuts\"");

WriteLiteral(" value=\"Empty\"");

WriteLiteral(" ");

            
             Write(Model.DisplayShortcuts ? "checked=\"checked\"" : "");

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                ");

            
             Write(Resources.Labels.DisplayShortcuts);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </label>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <label>\r\n                <input");

// Unlike the other checkboxes, the section flag gets no id and no value attribute, only its
// data-name and class.
WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"isSection\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
             Write(Model.IsSection ? "checked=\"checked\"" : "");

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                ");

            
             Write(Resources.Labels.QuestionnaireSection);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </label>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n            <label>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"useDefaultLookAndFeel\"");

// The extra v-lookAndFeel class marks this checkbox apart from the other settings; it tracks
// UseDefaultTheme.
WriteLiteral(" class=\"v-setting v-lookAndFeel\"");

WriteLiteral(" ");

            
             Write(Model.UseDefaultTheme ? "checked=\"checked\"" : "");

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                ");

            
             Write(Resources.Labels.UseDefaultLookAndFeel);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </label>\r\n            <div");

WriteLiteral(" class=\"button h-edit-block-theme v-edit-block-theme\"");

// The theme Edit button starts hidden when the block uses the default theme and shows as
// inline-block otherwise, so its first visibility matches the checkbox above.
WriteAttribute("style", Tuple.Create(" style=\"", 2940), Tuple.Create("\"", 3015)
, Tuple.Create(Tuple.Create("", 2948), Tuple.Create("display:", 2948), true)
            
, Tuple.Create(Tuple.Create("", 2956), Tuple.Create<System.Object, System.Int32>(Model.UseDefaultTheme ? "none" : "inline-block"
            
            #line default
            #line hidden
, 2956), false)
, Tuple.Create(Tuple.Create("", 3014), Tuple.Create(";", 3014), true)
);

WriteLiteral(">");

            
             Write(Resources.Labels.Edit);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n        \r\n        <div");

// Section ids here are fixed strings without Model.Id, unlike the input ids, so only one such
// panel per page keeps them unique.
WriteLiteral(" class=\"edit-block-section v-subSection v-skipLogicBlock\"");

WriteLiteral(" id=\"h-skip-logic-block\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral("></span>");

            
                                    Write(Resources.Labels.SkipLogic);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

// Each section body starts with the hidden class while its header carries a right-pointing caret
// icon.
WriteLiteral(" class=\"content hidden v-skipLogicContainer\"");

WriteLiteral(">\r\n                ");

WriteLiteral("\r\n");

WriteLiteral("                ");

            
                 // Html.Action runs the BlockSkipLogicEditor action of the Questionnaire
                 // controller for this questionnaire and block, with IsPage false, and its
                 // returned HTML is written here in place.
                 Write(Html.Action("BlockSkipLogicEditor", "Questionnaire", new
                {
                    QuestionnaireId = Model.QuestionnaireId,
                    BlockId = Model.Id,
                    IsPage = false,
                    ReturnUrl = ""
                }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"edit-block-section v-subSection\"");

WriteLiteral(" id=\"h-randomize-block\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral("></span>");

            
                                    Write(Resources.Labels.Randomization);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"content hidden h-randomization-block\"");

WriteLiteral(">\r\n");

            
                 // RenderPartial writes the randomization editor straight into the output, passing
                 // the whole block as that view's model.
                 Html.RenderPartial("Controls/_QuestionsRandomizationEditor", this.Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"edit-block-section v-subSection\"");

WriteLiteral(" id=\"h-loop-questions-block\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"header v-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral("></span>");

            
                                    Write(Resources.Labels.LoopQuestions);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n            <div");

WriteLiteral(" class=\"content hidden v-toggleContent\"");

WriteLiteral(">\r\n\r\n                <p>");

            
                 // Html.Raw stops the description text from being HTML-encoded, so any markup
                 // inside the resource string renders as markup.
                 Write(Html.Raw(Resources.InlineTexts.LoopQuestionsDesc));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n\r\n                <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                    <label>\r\n                        <input");

WriteLiteral(" class=\"h-enable-looping v-setting\"");

WriteLiteral(" data-name=\"enableLooping\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" value=\"Empty\"");

WriteLiteral(" ");

            
                               // Checkbox for EnableLooping, checked when the block has looping
                               // turned on.
                               Write(Model.EnableLooping ? "checked=\"checked\"" : "");

            
            #line default
            #line hidden
WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
                         Write(Resources.Labels.EnableLooping);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </label>\r\n                </div>\r\n\r\n                <div");

WriteLiteral(" class=\"field std-float\"");

WriteLiteral(">\r\n                    <label>");

            
                     Write(Resources.Labels.MaxLoopSize);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n                    <input");

WriteAttribute("id", Tuple.Create(" id=\"", 4871), Tuple.Create("\"", 4895)
, Tuple.Create(Tuple.Create("", 4876), Tuple.Create("loop-size-", 4876), true)
            
, Tuple.Create(Tuple.Create("", 4886), Tuple.Create<System.Object, System.Int32>(Model.Id
            
            #line default
            #line hidden
, 4886), false)
);

// The v-validatePositiveInt class tags this box as a field meant to hold a positive whole number.
WriteLiteral(" class=\"small h-loop-size v-loopSize v-setting v-validatePositiveInt\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"maxLoopSize\"");

// Shows the block's current MaxLoopSize; a block with MaxLoopSize 5 gets value="5".
WriteAttribute("value", Tuple.Create(" value=\"", 5001), Tuple.Create("\"", 5027)
            
, Tuple.Create(Tuple.Create("", 5009), Tuple.Create<System.Object, System.Int32>(Model.MaxLoopSize
            
            #line default
            #line hidden
, 5009), false)
);

WriteLiteral(" ");

            
                                                                                                                                              // A MaxLoopSize of 0 writes disabled on the box, so
                                                                                                                                              // a block with no loop size opens with the field
                                                                                                                                              // locked, while any other value leaves it editable.
                                                                                                                                              Write(Model.MaxLoopSize == 0 ? "disabled=\"disabled\"" : "");

            
            #line default
            #line hidden
// This literal closes the loop section, the editor content and the outer content div before the
// footer opens.
WriteLiteral(">\r\n                </div>\r\n\r\n            </div>\r\n\r\n        </div>\r\n\r\n    </div>\r\n\r\n</div>\r\n<div");

WriteLiteral(" class=\"footer buttons-section\"");

WriteLiteral(">\r\n    <span");

WriteLiteral(" class=\"h-cancel-btn link-button button-cancel\"");

WriteLiteral(">");

            
                                       Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"h-save-block-button button primary button-save\"");

// The save button's caption is the localized Save label, written as its value attribute.
WriteAttribute("value", Tuple.Create(" value=\"", 5383), Tuple.Create("\"", 5413)
            
, Tuple.Create(Tuple.Create("", 5391), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
            
            #line default
            #line hidden
, 5391), false)
);

WriteLiteral(">\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
