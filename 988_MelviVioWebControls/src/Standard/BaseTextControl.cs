/*
 * Renders a text answer control as a single-line input or a textarea, followed by an optional div
 * of choices, and reads the posted answer back. RenderContent works on the first variable and
 * calls the left controls, RenderControl, the right controls and RenderChoiceList, in that order.
 * RenderControl first queues name, id, title, size, maxlength and casing through RenderAttributes,
 * so they land on the input or textarea tag it opens next. The shown value is the first mention
 * value when ShouldRenderChoiceValue allows it, and otherwise the DefaultValue setting. On post,
 * an empty text answer falls back to the value posted under the choice control name.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyControls.ControlParameters;
using static Evsano.API.SurveyControls.WebControlSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Standard
{
    public abstract class BaseTextControl : BaseSimpleControl
    {
        public override void Initialize(IControlDataProvider provider)
        {
            base.Initialize(provider);
        }

        /// <summary>
        /// Only queues attributes on the writer and opens no tag; HtmlTextWriter applies pending
        /// attributes to the next tag begun, so this must run right before the caller's
        /// RenderBeginTag. Name and Id both get the same valid control name.
        /// </summary>
        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            RenderWidthAttribute(htmlWriter, "");
            RenderHeightAttribute(htmlWriter, "");

            var controlName = GetValidControlName(variable);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Title,Provider.GetTitle());

            // A null MaxAnswerLength emits no maxlength at all; zero is written as
            // maxlength="4000" rather than 0, and any other value is written as is, e.g. 250 gives
            // maxlength="250".
            var maxAnswerLength = Provider.GetSetting<int?>(ControlSettingsKey.MaxAnswerLength);

            if(maxAnswerLength.HasValue)
            {
                if(maxAnswerLength == 0)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, "4000");
                }
                else
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, maxAnswerLength.ToString());
                }                
            }

            // Casing is only visual, since CSS text-transform changes how text is displayed, not
            // the submitted value; AllCaps maps to uppercase, CamelCase to capitalize, and any
            // other value adds no style.
            var caseMode = Provider.GetSetting<CasingConstraint?>(ControlSettingsKey.CaseMode);
            if (caseMode != null)
            {
                switch (caseMode as CasingConstraint?)
                {
                    case CasingConstraint.AllCaps:
                        htmlWriter.AddStyleAttribute("text-transform", "uppercase");
                        break;
                    case CasingConstraint.CamelCase:
                        htmlWriter.AddStyleAttribute("text-transform", "capitalize");
                       break;
                    default:
                        break;
                }
                
            }
        }

        /// <summary>
        /// Like RenderAttributes, this only queues data-validate="true" for the next tag, and only
        /// when the provider asks for JavaScript validation.
        /// </summary>
        protected override void RenderClientValidators(HtmlTextWriter htmlWriter)
        {
            if (Provider.OutputJavascriptValidations)
            {
               htmlWriter.AddAttribute("data-validate", "true");
            }
        }        

        /// <summary>
        /// Choices are looked up only through the variable's ChoiceListId; a null variable, no list
        /// id, or an empty list renders nothing, not even the wrapper div. DisplayOrder is
        /// lowercased, with null treated as an empty string, and passed with the current answer to
        /// RenderChoice for each choice.
        /// </summary>
        public virtual void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            Answer answerRendering = GetAnswerForRender(variable);

            IEnumerable<IChoice> choices = null;
            if (variable != null)
            {
                if (variable.ChoiceListId != null)
                {
                    choices = Provider.GetChoices(variable.ChoiceListId.Value);
                }
            }

            if (choices != null && choices.Count() > 0)
            {
                string displayOrder = (Provider.GetSetting<string>(ControlSettingsKey.DisplayOrder) ?? string.Empty).ToLowerInvariant();

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                foreach (var choice in choices)
                {
                    this.RenderChoice(htmlWriter, variable, choice, answerRendering, displayOrder);
                }

                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// The call order is the output order, so the choice list always comes after the text box
        /// and its right controls.
        /// </summary>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var variable = this.GetFirstVariable();

            this.RenderLeftControls(htmlWriter);
            this.RenderControl(htmlWriter);
            this.RenderRightControls(htmlWriter);
            this.RenderChoiceList(htmlWriter, variable);
        }

        public override void RenderControl(HtmlTextWriter htmlWriter)
        {
            var variable = this.GetFirstVariable();

            this.RenderAttributes(htmlWriter, variable);

            // A non-empty mention value takes precedence over the default; whether it is shown
            // depends on ShouldRenderChoiceValue, given the matching choice from the variable's
            // ChoiceList, or null when the variable has no list.
            var mentionValue = this.GetFirstMentionValue(variable);
            var renderMentionValue = false;

            if (!(string.IsNullOrEmpty(mentionValue)))
            {
                IChoice choice = null;
                if (variable.ChoiceList != null)
                {
                    choice = variable.ChoiceList.GetByValue(mentionValue);
                }

                renderMentionValue = this.ShouldRenderChoiceValue(variable, choice);
            }
            else
            {
                // DefaultValue is used only when there is no mention value, and it is also written
                // as data-default-value on the same tag as the value.
                var defaultValue = Provider.GetSetting<string>(ControlSettingsKey.DefaultValue);
                if (!string.IsNullOrEmpty(defaultValue))
                {
                    renderMentionValue = true;
                    mentionValue = defaultValue;

                    htmlWriter.AddAttribute("data-default-value", mentionValue);
                }
            }

            // MultiLine picks the tag: a textarea carries the value as encoded inner text, while
            // an input carries it as a value attribute, which has to be added before
            // RenderBeginTag. Both branches leave one tag open, and the shared RenderEndTag below
            // closes it.
            if (Provider.GetSetting<bool>(ControlSettingsKey.MultiLine))
            {
                RenderClassAttribute(htmlWriter, "textArea");

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);

                if (renderMentionValue)
                {
                    htmlWriter.WriteEncodedText(mentionValue);
                }
            }
            else
            {
                if(renderMentionValue)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, mentionValue);
                }

                RenderClassAttribute(htmlWriter, "editBox");

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Input);
            }

            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// The choice control is read only when the base answer is empty, so typed text takes
        /// precedence over a choice posted under GetValidChoiceControlName; AddMentionToAnswer then
        /// adds that form value to the same answer object.
        /// </summary>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            var answer = base.GetAnswerFromForm(variable);

            if (answer.IsEmpty)
            {
                var formChoiceValue = GetFormValue(GetValidChoiceControlName(variable));

                this.AddMentionToAnswer(variable, answer, formChoiceValue);
            }
            return answer;
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            yield return $"{ScriptsBaseDirectory}Text.js";
            yield return $"{ScriptsBaseDirectory}RadioButton.js";
        }

        /// <summary>
        /// The choice probabilities are ignored; every simulated answer is the same fixed comment
        /// text.
        /// </summary>
        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<Evsano.API.SurveySimulator.ChoiceProbability> choiceProbabilities)
        {
            return CreateSimulatedAnswer(variable, "Comment generated by Simulation Engine");
        }
    }
}
