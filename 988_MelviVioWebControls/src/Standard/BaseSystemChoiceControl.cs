namespace MelviVio.Web.Controls.Standard
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;

    using MelviVio.Web.Controls.Settings;


    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SurveySimulator;

    /// <summary>
    /// Serves as a base class for rendering system choice-type survey controls.
    /// </summary>
    public abstract class BaseSystemChoiceControl : BaseChoiceControl
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="variable">A variable.</param>
        /// <returns>An answer.</returns>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // A null variable yields no answer rather than an empty one, so callers must handle
            // null.
            if (variable == null)
            {
                return null;
            }

            // The answer is created before the form is read, so a missing or empty form field
            // still gives an empty answer rather than null.
            var answer = new SystemAnswer(variable.Id, variable.Name, this.Provider.CurrentMatrix);
            // The form field is read under the same name the drop-down writes as its name
            // attribute, so the two must stay in step.
            var value = this.GetFormValue(this.GetValidControlName(variable));
            // The empty first option posts an empty string, which is treated here as no selection.
            if (!string.IsNullOrEmpty(value))
            {
                answer.AddMention(value, null);
            }

            return answer;
        }

        /// <summary>
        /// Adds the 'For' attribute to the label if we use a dropdown list
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        protected override void RenderQuestionLabelControl(HtmlTextWriter htmlWriter)
        {
            // Only the exact setting "RadioButton" keeps the base label; any other value,
            // including null, renders the drop-down label.
            if (this.Provider.GetSetting<string>(SystemChoiceControlSettings.ControlType) == "RadioButton")
            {
                base.RenderQuestionLabelControl(htmlWriter);
            }
            else
            {
                // Get the id of the control. It's the first variable.
                var firstVariable = this.Provider.GetVariables().FirstOrDefault();
                if (firstVariable != null)
                {
                    var validControlName = this.GetValidControlName(firstVariable);
                    htmlWriter.AddAttribute("for", validControlName);
                }

                // The label tag is opened here but left open, so the caller is expected to write
                // its text and close it.
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Label);
            }
        }

        /// <summary>
        /// Displays the choice list.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // This check must match the one in RenderQuestionLabelControl, or the label and the
            // list will disagree on which control is shown.
            if (this.Provider.GetSetting<string>(SystemChoiceControlSettings.ControlType) == "RadioButton")
            {
                base.RenderChoiceList(htmlWriter, variable);
            }
            else
            {
                this.RenderDropDownList(htmlWriter, variable);
            }
        }

        /// <summary>
        /// Renders the dropdown list and all of its choices.
        /// The difference with RenderDropDownList is that
        /// this one isn't virtual. This allows inheriting
        /// controls not to override it and still benefit
        /// from the automatically set parameters.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        protected void RenderDropDownList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            if (variable.ChoiceList == null)
            {
                return;
            }

            var choiceList = this.Provider.GetChoices(variable.ChoiceList.Id);
            // With no choices nothing is written at all, not even an empty select.
            if (choiceList.Count() > 0)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "choiceList");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                this.RenderDropDownHeader(htmlWriter, variable);

                // The current answer is fetched once and shared by every option, so each option
                // does not read the form again.
                var currentAnswer = this.GetAnswerForRender(variable);
                foreach (var choice in choiceList)
                {
                    this.RenderDropDownChoice(htmlWriter, variable, choice, currentAnswer, "choice");
                }

                this.RenderDropDownFooter(htmlWriter);
                // The clear div is written after the select closes and before the outer div
                // closes, so the end tags are balanced in this order.
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "clear");
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlWriter.RenderEndTag();
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Renders the dropdown list's header.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        public void RenderDropDownHeader(HtmlTextWriter htmlWriter, IVariable variable)
        {
            // The name and id both use the same valid control name, so the label "for" and the
            // posted form key line up with it.
            this.RenderClassAttribute(htmlWriter, "dropDown");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, this.GetValidControlName(variable));
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, this.GetValidControlName(variable));
            this.RenderWidthAttribute(htmlWriter, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            // The empty option always comes first, so a fresh drop-down shows no choice unless a
            // saved answer or a default selects one.
            this.RenderDropDownEmptyChoice(htmlWriter);
        }

        /// <summary>
        /// Renders the footer of the dropdown list.
        /// This just closes the tag.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        public void RenderDropDownFooter(HtmlTextWriter htmlWriter)
        {
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Renders a empty option choice automatically.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        public void RenderDropDownEmptyChoice(HtmlTextWriter htmlWriter)
        {
            // An empty value is what GetAnswerFromForm reads as no answer.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(this.GetThemeText(Evsano.API.Enums.ThemeDefaultTextItem.DropdownEmptyAnswer.ToString()));
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// Renders the dropdown's choice.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        /// <param name="choice">See super class.</param>
        /// <param name="currentAnswer">See super class.</param>
        /// <param name="cssClass">See super class.</param>
        public void RenderDropDownChoice(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer currentAnswer, string cssClass)
        {
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, choice.Value);
            // Hidden choices are still written but disabled, so they stay in place without being
            // selectable.
            if (!choice.Visible)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            // A saved answer takes priority; defaults apply only when there is no answer at all,
            // not when the answer simply lacks this choice.
            if (currentAnswer != null)
            {
                var mention = currentAnswer.GetFirstMentionWithValue(choice.Value);
                if (mention != null)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
                }
            }
            else if (choice.Default == true)
            {
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
            }

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
            htmlWriter.Write(this.Provider.GetChoiceText(choice));
            htmlWriter.RenderEndTag();
        }

        /// <summary>
        /// See super class.
        /// </summary>
        /// <returns>A enumerable object.</returns>
        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            // Both scripts are listed because the control type setting decides at render time
            // which of the two is used.
            yield return string.Format("{0}RadioButton.js", this.ScriptsBaseDirectory);
            yield return string.Format("{0}DropDown.js", this.ScriptsBaseDirectory);
        }
    }
}
