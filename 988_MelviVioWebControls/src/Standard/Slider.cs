/*
 * Renders a slider question as nested divs plus a hidden input that carries the answer value, with
 * the slider's configuration passed to script through data-* attributes on the sliderContents div.
 * A choice variable becomes an index-based slider: RenderChoiceList lists each choice as numbered
 * data attributes and sets the range to 0..count-1. Any other variable type uses the MinValue,
 * MaxValue and DefaultValue settings directly. The ShowCurrentValue setting decides where the
 * current-value label goes, and an optional question style supplies cursor, anchor and bar
 * imagery. Optional no-answer and soft-prompt checkboxes follow the slider, and GetSimulatedAnswer
 * produces random answers for panel simulation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveySimulator;
using Evsano.Utilities;

namespace MelviVio.Web.Controls.Standard
{
    public class Slider : BaseSimpleControl
    {
        #region BaseControl

        /// <summary>
        /// The layout is sliderContainer, then an optional top value row, then sliderContentsRow
        /// (sliderLeft, sliderContents, sliderRight, an optional follow label and a clear div),
        /// then an optional bottom row and the no-answer and soft-prompt controls. HtmlTextWriter
        /// applies queued attributes to the next begin tag, so the order of AddAttribute and
        /// RenderBeginTag calls below decides which element gets each attribute.
        /// </summary>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            IVariable firstVariable = GetFirstVariable();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderContainer");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            string showValue = Provider.GetSetting<string>("ShowCurrentValue");

            if (showValue == "Top")
            {
                RenderCurrentValueRow(htmlWriter);
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderContentsRow");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            int? styleId = Provider.GetSetting<int?>("StyleId");
            IBaseQuestionTypeStyle style = null;

            if (styleId != null)
            {
                style = Provider.GetQuestionStyle(styleId.Value);
            }

            // The left controls render their own tags here, before any data-* attribute is queued.
            // If this call were moved below the queuing, the sliderContents attributes would land
            // on the sliderLeft div instead.
            RenderLeftControls(htmlWriter, showValue, style);

            string value = string.Empty;

            //Check whether or not this is a choice-list or a range slider
            if (firstVariable.VariableTypeEnum == VariableType.Choice)
            {
                // For a choice slider the returned value is the stored answer or, with none, the
                // Default choice's value. The min, max and default attributes are queued inside
                // RenderChoiceList as choice indexes.
                value = RenderChoiceList(htmlWriter, firstVariable);
            }

            else
            {
                value = GetFirstMentionValue(firstVariable);

                htmlWriter.AddAttribute("data-minvalue", Provider.GetSetting<string>("MinValue") ?? string.Empty);
                htmlWriter.AddAttribute("data-maxvalue", Provider.GetSetting<string>("MaxValue") ?? string.Empty);

                // In a range slider an existing answer wins over the DefaultValue setting as the
                // start position. For example, a stored answer of 40 gives data-defaultvalue 40,
                // while no answer gives the DefaultValue setting or an empty string.
                if (string.IsNullOrEmpty(value))
                {
					//Acuity-530: replace MinValue against DefaultValue
					htmlWriter.AddAttribute("data-defaultvalue", Provider.GetSetting<string>("DefaultValue") ?? string.Empty);	
				}
                else
                {
                    htmlWriter.AddAttribute("data-defaultvalue", value);
                }
            }


            htmlWriter.AddAttribute("data-cursorposition", Provider.GetSetting<string>("CursorPosition") ?? string.Empty);

            // The enum name tells the script whether the min, max and default attributes are
            // choice indexes or raw values.
            htmlWriter.AddAttribute("data-slidertype", firstVariable.VariableTypeEnum.ToString());

            if (Provider.GetSetting<bool>("HideCursor"))
            {
                htmlWriter.AddAttribute("data-hidecursor", "true");
            }

            // Each colour is emitted only when its style property exists and is not blank.
            if (style != null)
            {
                var colorProperty = style.GetProperty("CursorColor");
                if (colorProperty != null && !string.IsNullOrWhiteSpace(colorProperty.Value))
                {
                    htmlWriter.AddAttribute("data-cursorcolor", colorProperty.Value);
                }

                var trailingColorProperty = style.GetProperty("SliderBarTrailingColor");
                if (trailingColorProperty != null && !string.IsNullOrWhiteSpace(trailingColorProperty.Value))
                {
                    htmlWriter.AddAttribute("data-trailingcolor", trailingColorProperty.Value);
                }
            }

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderContents");
            // Every data-* attribute queued since the left controls, including the per-choice ones
            // from RenderChoiceList, lands on this div.
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            // Find the current choice
            IChoice currentChoice = null;
            // A range variable may have no choice list, which leaves currentChoice null;
            // ShouldRenderChoiceValue treats null as "render".
            if (firstVariable.ChoiceList != null)
            {
                currentChoice = firstVariable.ChoiceList.GetByValue(value);
            }

            // The hidden input posts the answer back under GetValidControlName. Its value is
            // omitted only in the soft-prompt case that ShouldRenderChoiceValue rejects, and it is
            // written even when empty.
            if (ShouldRenderChoiceValue(firstVariable, currentChoice))
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, value);
            }

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, GetValidControlName(firstVariable));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderValue");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            htmlWriter.RenderEndTag();

            if (style != null)
            {
                var cursorProperty = style.GetProperty("CursorURL");
                if (cursorProperty != null && !string.IsNullOrWhiteSpace(cursorProperty.Value))
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "cursorImage");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, cursorProperty.Value);
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    htmlWriter.RenderEndTag();
                }

                var sliderBarColorProperty = style.GetProperty("SliderBarColor");
                var sliderBarUrlProperty = style.GetProperty("SliderBarURL");

                // Builds an inline background for the bar. For example, colour #ccc and URL
                // bar.png give "background:#ccc url('bar.png') repeat-x; border:0px". With neither
                // property set, the style is just "background:".
                var styleValue = new System.Text.StringBuilder("background:");

                if (sliderBarColorProperty != null && !string.IsNullOrWhiteSpace(sliderBarColorProperty.Value))
                {
                    styleValue.Append(sliderBarColorProperty.Value + " ");
                }

                if (sliderBarUrlProperty != null && !string.IsNullOrWhiteSpace(sliderBarUrlProperty.Value))
                {
                    styleValue.Append($"url('{sliderBarUrlProperty.Value}') repeat-x; border:0px");
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Style, styleValue.ToString());
            }

            RenderWidthAttribute(htmlWriter, string.Empty);
            RenderHeightAttribute(htmlWriter, string.Empty);

            // The style, width, height and class all go on the sliderBar div, which has no
            // content.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderBar");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag(); //End of sliderContents

            RenderRightControls(htmlWriter, showValue, style);

            // The follow label is rendered only for these four values, inside the contents row and
            // after the right controls.
            if (showValue == "FollowLeft" || showValue == "FollowRight" || showValue == "FollowTop" || showValue == "FollowBottom")
            {
                RenderCurrentValueFollow(htmlWriter, showValue);
            }

            RenderClearDiv(htmlWriter);

            htmlWriter.RenderEndTag(); // End of sliderContentsRow

            if (showValue == "Bottom")
            {
                RenderCurrentValueRow(htmlWriter);
            }

            RenderNoAnswerControl(htmlWriter);
            RenderSoftPromptChoiceControl(htmlWriter, firstVariable);

            htmlWriter.RenderEndTag(); // End of sliderContainer
        }

        /// <summary>
        /// The checkbox is shown only when DisplayNoAnswer is set. Its value falls back to "0" and
        /// its label to the SliderNoAnswer theme text when the settings are blank.
        /// </summary>
        private void RenderNoAnswerControl(HtmlTextWriter htmlWriter)
        {
            bool renderNoAnswer = Provider.GetSetting<bool>("DisplayNoAnswer");

            if (renderNoAnswer)
            {
                string noAnswerValue = Provider.GetSetting<string>("NoAnswerValue");
                if (string.IsNullOrWhiteSpace(noAnswerValue))
                {
                    noAnswerValue = "0";
                }

                string noAnswerLabel = Provider.GetTranslatableSetting<string>("NoAnswerLabel");
                if (string.IsNullOrWhiteSpace(noAnswerLabel))
                {
                    noAnswerLabel = GetThemeText("SliderNoAnswer");
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
                // These are queued after the label's begin tag, so the class, type and value apply
                // to the input nested in the label. The label text follows the input.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "noAnswer");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, noAnswerValue);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();
                htmlWriter.Write(noAnswerLabel);
                htmlWriter.RenderEndTag();

                htmlWriter.RenderEndTag(); // Close Parent Div
            }
        }

        /// <summary>
        /// Applies only to choice variables. It finds the choice whose value matches the
        /// SoftPromptChoiceCode question setting, case-insensitively, in the full choice list,
        /// which RenderChoiceList filters out of the slider itself, and renders that choice as a
        /// separate checkbox.
        /// </summary>
        private void RenderSoftPromptChoiceControl(HtmlTextWriter htmlWriter, IVariable variable)
        {
            if (variable.VariableTypeEnum == VariableType.Choice)
            {
                // Is there a soft-prompt choice?
                IQuestionSetting softPromptSetting = Provider.GetQuestionSettings("SoftPromptChoiceCode").FirstOrDefault();

                if (softPromptSetting != null)
                {
                    // Yes there is, so construct the control
                    IChoice softPromptChoice = Provider.GetChoices(variable.ChoiceList.Id).FirstOrDefault(c => c.Value.Equals(softPromptSetting.Value, StringComparison.InvariantCultureIgnoreCase));

                    if (softPromptChoice != null)
                    {
                        Answer answer = Provider.GetAnswer(variable);

                        // The wrapper gets the softPromptChoice class when there is no stored
                        // answer or the answer has no mention with the soft-prompt value. Once the
                        // answer holds that value, the class is empty.
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class,
                            answer == null || answer.GetMentionsWithValues(new[] { softPromptChoice.Value }).Any() == false ?
                            "softPromptChoice" : string.Empty);

                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Span);
                        // These follow the span's begin tag, so they go on the input. The choice
                        // text is written before the input's end tag.
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "softPromptSliderCheckbox");
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                        htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, softPromptChoice.Value);
                        htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);

                        htmlWriter.Write(Provider.GetChoiceText(softPromptChoice));

                        htmlWriter.RenderEndTag(); // Close Input tag
                        htmlWriter.RenderEndTag(); // Close Span tag

                        htmlWriter.RenderEndTag(); // Close parent div
                    }
                }
            }
        }

        /// <summary>
        /// Position is "left" or "right" and selects the style property leftAnchorURL or
        /// rightAnchorURL. The wrapper div floats to the opposite side; for example, the left
        /// anchor floats right. The class and src are queued after the div begins, so they go on
        /// the img.
        /// </summary>
        private void RenderAnchor(HtmlTextWriter htmlWriter, IBaseQuestionTypeStyle style, string position)
        {
            if (style != null)
            {
                var anchorProperty = style.GetProperty($"{position}AnchorURL");
                if (anchorProperty != null && !string.IsNullOrWhiteSpace(anchorProperty.Value))
                {
                    var reversePosition = position == "left" ? "right" : "left";
                    htmlWriter.AddStyleAttribute("float", reversePosition);

                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, $"{position}AnchorImage");
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Src, anchorProperty.Value);
                    htmlWriter.RenderBeginTag(HtmlTextWriterTag.Img);
                    htmlWriter.RenderEndTag();
                    htmlWriter.RenderEndTag();
                }
            }
        }

        /// <summary>
        /// Within sliderLeft the order is the single-argument RenderLeftControls, then the
        /// current-value label when ShowCurrentValue is "Left", then the left anchor.
        /// RenderRightControls mirrors this with the anchor placed first.
        /// </summary>
        private void RenderLeftControls(HtmlTextWriter htmlWriter, string showValue, IBaseQuestionTypeStyle style)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderLeft");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderLeftControls(htmlWriter);

            if (showValue == "Left")
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class,
                    ConcatCssClasses(
                        "sliderCurrentValue",
                        "sliderCurrentValueSides"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(Provider.GetTranslatableSetting<string>("SelectValueLabel"));

                htmlWriter.RenderEndTag();
            }

            RenderAnchor(htmlWriter, style, "left");

            htmlWriter.RenderEndTag();
        }

        private void RenderRightControls(HtmlTextWriter htmlWriter, string showValue, IBaseQuestionTypeStyle style)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderRight");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            RenderAnchor(htmlWriter, style, "right");

            RenderRightControls(htmlWriter);

            if (showValue == "Right")
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class,
                    ConcatCssClasses(
                        "sliderCurrentValue",
                        "sliderCurrentValueSides"));
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.Write(Provider.GetTranslatableSetting<string>("SelectValueLabel"));

                htmlWriter.RenderEndTag();
            }

            htmlWriter.RenderEndTag();
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return $"{ScriptsBaseDirectory}Slider.js";
        }

        #endregion BaseControl

        #region Choice-list render

        /// <summary>
        /// Queues per-choice attributes (data-choicelabel0, data-choicevalue0, and
        /// data-choiceimage0 when an image URL is set, and so on) for the sliderContents div, then
        /// the range attributes in index terms. It returns the value to store, or an empty string
        /// when there is no list or no choices; in that case no range attributes are queued.
        /// </summary>
        protected string RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // This is not used if we're creating a range slider
            string value = string.Empty;

            if (variable.ChoiceList == null)
            {
                return value;
            }

            //Filter out the soft-prompt choice, we don't need it
            IChoice[] choices = Provider.GetChoices(variable.ChoiceList.Id)
                .Where(choice => !Provider.IsSoftPromptChoice(variable, choice.Value))
                .ToArray();

            // Soft-prompt choices were filtered out above, so the count and indexes cover only the
            // slider's own choices.
            int count = choices.Count();

            if (count == 0)
            {
                return value;
            }

            int currentChoiceIndex = -1;
            int i = 0;

            value = GetFirstMentionValue(variable);

            foreach (IChoice choice in choices)
            {
                string imageUrl = Provider.GetTranslatableChoiceSetting(choice, "ImageUrl");

                htmlWriter.AddAttribute("data-choicelabel" + i, Provider.GetChoiceText(choice) ?? string.Empty);
                htmlWriter.AddAttribute("data-choicevalue" + i, choice.Value);

                if (!string.IsNullOrWhiteSpace(imageUrl))
                {
                    htmlWriter.AddAttribute("data-choiceimage" + i, imageUrl);
                }

                // With a stored answer, the index of the matching choice is used. Without one, the
                // first Default choice supplies both value and index; later Default choices then
                // fall into the first branch and only match if their value is equal.
                if (!string.IsNullOrEmpty(value))
                {
                    if (value == choice.Value)
                    {
                        currentChoiceIndex = i;
                    }
                }
                else if (choice.Default)
                {
                    value = choice.Value;
                    currentChoiceIndex = i;
                }

                i++;
            }

            // For example, 5 choices with a stored answer equal to the third choice's value give
            // min 0, max 4 and default 2. If nothing matches, the default stays -1 while the
            // stored value is still returned.
            htmlWriter.AddAttribute("data-minvalue", 0.ToString());
            htmlWriter.AddAttribute("data-maxvalue", (count - 1).ToString());
            htmlWriter.AddAttribute("data-defaultvalue", currentChoiceIndex.ToString());

            return value;
        }

        #endregion Choice-list render

        #region Current Value

        /// <summary>
        /// The wrapper class is sliderCurrentValueFollow joined with showValue passed through
        /// Uncapitalize, so each Follow position gets its own class. The inner div shows the
        /// SelectValueLabel text.
        /// </summary>
        private void RenderCurrentValueFollow(HtmlTextWriter htmlWriter, string showValue)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class,
                ConcatCssClasses(
                    "sliderCurrentValueFollow", Uncapitalize(showValue)));

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class,
                ConcatCssClasses(
                    "sliderCurrentValue", "choiceText"));

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.Write(Provider.GetTranslatableSetting<string>("SelectValueLabel"));

            htmlWriter.RenderEndTag();

            //Render purely to clear cursor to left
            RenderClearDiv(htmlWriter);

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Empty sliderLeft and sliderRight divs flank the label, repeating the column classes of
        /// the contents row.
        /// </summary>
        private void RenderCurrentValueRow(HtmlTextWriter htmlWriter)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderCurrentValueRow");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderLeft");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class,
                ConcatCssClasses(
                    "sliderCurrentValue", "choiceText"));
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.Write(Provider.GetTranslatableSetting<string>("SelectValueLabel"));

            htmlWriter.RenderEndTag();

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "sliderRight");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlWriter.RenderEndTag();

            RenderClearDiv(htmlWriter);

            htmlWriter.RenderEndTag();
        }

        #endregion Current Value

        #region Simulated Answer

        /// <summary>
        /// For choice variables, RandomChoiceSelector picks a choice from the given probabilities;
        /// a null pick gives an empty value. Other types draw an integer between MinValue and
        /// MaxValue inclusive. A missing MinValue counts as 0 and a missing MaxValue as min, so
        /// with neither set the answer is always 0.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            string value = string.Empty;

            if (variable.VariableTypeEnum == VariableType.Choice)
            {
                IChoice choice = new RandomChoiceSelector(Provider, variable, choiceProbabilities).GetRandomChoiceByProbabilities();

                if (choice != null)
                {
                    value = choice.Value;
                }
            }
            else
            {
                int min = Provider.GetSetting<int?>("MinValue").GetValueOrDefault();
                int max = Provider.GetSetting<int?>("MaxValue").GetValueOrDefault(min);

                // Next's upper bound is exclusive, hence max + 1; for example, min 1 and max 5
                // call Next(1, 6), which yields 1 through 5. Next throws
                // ArgumentOutOfRangeException when MaxValue is set below MinValue.
                value = GetSimulationRandom(variable).Next(min, max + 1).ToString();
            }

            return CreateSimulatedAnswer(variable, value, null);
        }

        #endregion Simulated Answer

        #region Render Template

        /// <summary>
        /// Returns false only when an answer is required (Yes or SoftPrompt), the choice is hidden
        /// and its value equals the SoftPromptChoiceCode setting case-insensitively. A null choice
        /// or any other case renders the value.
        /// </summary>
        protected override bool ShouldRenderChoiceValue(IVariable variable, IChoice choice)
        {
            bool shouldRender = true;

            if (choice != null)
            {
                switch (Provider.AnswerRequired)
                {
                    case AnswerRequired.SoftPrompt:
                    case AnswerRequired.Yes:
                        if (choice.Visible == false)
                        {
                            string softPromptChoice = Provider.GetSetting<string>("SoftPromptChoiceCode");

                            if (softPromptChoice != null && softPromptChoice.Equals(choice.Value, StringComparison.InvariantCultureIgnoreCase))
                            {
                                shouldRender = false;
                            }
                        }
                        break;
                }
            }

            return shouldRender;
        }

        #endregion Render Template
    }
}
