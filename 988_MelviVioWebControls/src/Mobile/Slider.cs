/*
 * Renders a slider question for the mobile layout. For a Char variable it writes a range input
 * inside a div whose class slider{variable id} links it to the per-question CSS built from the
 * style's colour properties; other variable types fall back to the inherited drop-down rendering.
 * The starting value comes from the posted answer, then from the DefaultValue setting, and it is
 * left off when it equals the no-answer value or a hidden soft-prompt choice. An optional
 * no-answer checkbox, or an extra option in the drop-down case, lets the respondent skip the
 * question.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Utilities;

namespace MelviVio.Web.Controls.Mobile
{
    public class Slider : DropDown
    {
        public override bool SupportQuestionCss
        {
            get
            {
                return true;
            }
        }

        public override string RenderQuestionCss()
        {
            // Style colours apply only when a StyleId setting is present and resolves to a style;
            // otherwise null is returned and no question CSS is emitted.
            var styleId = Provider.GetSetting<int?>("StyleId");
            IBaseQuestionTypeStyle style = null;

            if (styleId.HasValue)
            {
                style = Provider.GetQuestionStyle(styleId.Value);
            }

            if (style != null)
            {
                // This class must match the one written in RenderControl. Example: variable id 42
                // gives rules such as .slider42 .ui-slider-handle { background-color: ...; }.
                // Blank property values are skipped, so a style with none of them set yields an
                // empty string rather than null.
                var css = string.Format("slider{0}", GetFirstVariable().Id);
                var cssRules = new List<string>();

                var sliderBarColorProperty = style.GetProperty("SliderBarColor");
                if (sliderBarColorProperty != null && !string.IsNullOrWhiteSpace(sliderBarColorProperty.Value))
                    cssRules.Add(string.Format(".{0} .ui-slider .ui-slider-track {{ background-color: {1}; background-image: none; }}", css, sliderBarColorProperty.Value));

                var sliderBarTrailingColor = style.GetProperty("SliderBarTrailingColor");
                if (sliderBarTrailingColor != null && !string.IsNullOrWhiteSpace(sliderBarTrailingColor.Value))
                    cssRules.Add(string.Format(".{0} .ui-slider .ui-slider-track .ui-btn-active {{ background-color: {1}; background-image: none; }}", css, sliderBarTrailingColor.Value));

                var cursorColor = style.GetProperty("CursorColor");
                if (cursorColor != null && !string.IsNullOrWhiteSpace(cursorColor.Value))
                    cssRules.Add(string.Format(".{0} .ui-slider-handle {{ background-color: {1}; background-image: none; }}", css, cursorColor.Value));

                return string.Join("\n", cssRules);
            }

            return null;
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var variable = GetFirstVariable();

            // Only Char variables are drawn as a slider; any other type uses the drop-down
            // rendering of the base class.
            if (variable.VariableTypeEnum == VariableType.Char)
            {
                RenderVariableLabel(htmlWriter, variable);

                var leftLabel = Provider.GetTranslatableSetting<string>("LeftLabel");
                var rightLabel = Provider.GetTranslatableSetting<string>("RightLabel");

                // HtmlTextWriter attaches attributes to the next begin tag, so these land on the
                // outer div. The div gets the table class only when at least one side label
                // exists, and its width is forced to 100% only if no Width setting was given.
                if (!string.IsNullOrWhiteSpace(leftLabel) || !string.IsNullOrWhiteSpace(rightLabel))
                {
                    if (string.IsNullOrWhiteSpace(Provider.GetSetting<string>("Width")))
                    {
                        htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
                    }
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "table");
                }
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                // The left label, the input div and the right label are written in that order
                // inside the outer div; the no-answer checkbox comes after that div is closed.
                RenderText(htmlWriter, HtmlTextWriterTag.Div, leftLabel, "leftLabel");

                RenderWidthAttribute(htmlWriter, "");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "inputDiv");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                RenderControl(htmlWriter);
                htmlWriter.RenderEndTag();

                RenderText(htmlWriter, HtmlTextWriterTag.Div, rightLabel, "rightLabel");

                htmlWriter.RenderEndTag();

                RenderNoAnswerControl(htmlWriter);
            }
            else
            {
                base.RenderContent(htmlWriter);
            }
        }


        public override void RenderControl(HtmlTextWriter htmlWriter)
        {
            var variable = GetFirstVariable();
            var variableName = GetValidControlName(variable);

            // The first posted mention is the starting value; when it is blank, the DefaultValue
            // setting is used instead.
            var selectedCode = GetFirstMentionValue(variable);

            var css = string.Format("slider{0}", variable.Id);
            // A ShowCurrentValue of exactly No adds the hide-slider-input class; any other value,
            // including unset, leaves only the slider{id} class.
            if (Provider.GetSetting<string>("ShowCurrentValue") == "No")
                css += " hide-slider-input";

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, css);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);

            htmlWriter.AddAttribute("data-highlight", "true");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, variableName);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, variableName);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "range");

            RenderAttributeWithValue(htmlWriter, "min", Provider.GetSetting<string>("MinValue"));
            RenderAttributeWithValue(htmlWriter, "max", Provider.GetSetting<string>("MaxValue"));

            if (string.IsNullOrWhiteSpace(selectedCode))
            {
                selectedCode = Provider.GetSetting<string>("DefaultValue");
            }
            // No value attribute is written when the starting value equals NoAnswerValue. When the
            // variable has no choice list or the value matches no choice, selectedChoice stays
            // null and ShouldRenderChoiceValue lets the value through.
            if (selectedCode != Provider.GetSetting<string>("NoAnswerValue"))
            {
                IChoice selectedChoice = null;
                if (variable.ChoiceList != null)
                {
                    selectedChoice = variable.ChoiceList.GetByValue(selectedCode);
                }

                if (ShouldRenderChoiceValue(variable, selectedChoice))
                {
                    RenderAttributeWithValue(htmlWriter, HtmlTextWriterAttribute.Value, selectedCode);
                }
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            htmlWriter.RenderEndTag();

            htmlWriter.RenderEndTag();
        }

        private void RenderNoAnswerControl(HtmlTextWriter htmlWriter)
        {
            // Renders a checkbox that posts NoAnswerValue, which falls back to 0 when unset,
            // labelled with NoAnswerLabel or else the theme text SliderNoAnswer. It uses the same
            // name and id as the slider input. Example: with no NoAnswerValue configured and a
            // posted answer of 0, the box is rendered checked.
            var displayNoAnswer = Provider.GetSetting<bool>("DisplayNoAnswer");

            if (displayNoAnswer)
            {
                var variable = GetFirstVariable();
                var variableName = GetValidControlName(variable);

                var noAnswerValue = Provider.GetSetting<string>("NoAnswerValue");

                var noAnswerText = Provider.GetTranslatableSetting<string>("NoAnswerLabel");

                if (string.IsNullOrWhiteSpace(noAnswerValue))
                {
                    noAnswerValue = "0";
                }
                if (string.IsNullOrWhiteSpace(noAnswerText))
                {
                    noAnswerText = GetThemeText("SliderNoAnswer");
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceText");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, variableName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, variableName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, noAnswerValue);

                if (GetFirstMentionValue(variable) == noAnswerValue)
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
                htmlWriter.RenderEndTag();
                htmlWriter.Write(Html.StripHtmlTags(noAnswerText, true, true));
                htmlWriter.RenderEndTag();
            }
        }

        protected override void RenderEmptyOptionChoice(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // Used by the drop-down fallback: after the base empty option, it appends a no-answer
            // option when DisplayNoAnswer is on, with the same defaults as the checkbox (value 0,
            // theme text SliderNoAnswer).
            base.RenderEmptyOptionChoice(htmlWriter, variable);

            var displayNoAnswer = Provider.GetSetting<bool>("DisplayNoAnswer");
            if (displayNoAnswer)
            {
                var noAnswerValue = Provider.GetSetting<string>("NoAnswerValue");
                if (string.IsNullOrWhiteSpace(noAnswerValue))
                {
                    noAnswerValue = "0";
                }

                var noAnswerText = Provider.GetTranslatableSetting<string>("NoAnswerLabel");
                if (string.IsNullOrWhiteSpace(noAnswerText))
                {
                    noAnswerText = GetThemeText("SliderNoAnswer");
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, GetChoiceId(variable, null));
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, noAnswerValue);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
                htmlWriter.Write(noAnswerText);
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Open-end boxes are never rendered for sliders.
        /// </summary>
        protected override void RenderOpenEnd(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer answer, bool forceDisplayWhenSelected, bool inline = false)
        {
            //do nothing
        }


        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // Returns only Slider.js; the base class's scripts are not added to this list.
            yield return string.Format("{0}Slider.js", ScriptsBaseDirectory);
        }

        protected override bool ShouldRenderChoiceValue(IVariable variable, IChoice choice)
        {
            // Returns false only when the choice is hidden, the question uses a soft or hard
            // prompt, and the choice value equals SoftPromptChoiceCode ignoring case. A null
            // choice, or any other case, keeps the value.
            if (choice != null)
            {
                if (!choice.Visible
                    && (Provider.AnswerRequired == AnswerRequired.SoftPrompt
                    || Provider.AnswerRequired == AnswerRequired.HardPrompt))
                {

                    var softPromptChoiceValue = Provider.GetSetting<string>("SoftPromptChoiceCode");

                    if (softPromptChoiceValue != null
                        && softPromptChoiceValue.Equals(choice.Value, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
