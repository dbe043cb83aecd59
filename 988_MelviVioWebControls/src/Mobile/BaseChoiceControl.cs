namespace MelviVio.Web.Controls.Mobile
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;

    using MelviVio.Web.Controls.Settings;


    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    /// <summary>
    /// Acts as a base class for all survey controls relating to choicelists.
    /// </summary>
    public abstract class BaseChoiceControl : BaseSimpleControl
    {
        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            var variables = this.Provider.GetVariables();
            variables.ToList().ForEach(variable => this.RenderChoiceList(htmlWriter, variable));
        }

        /// <summary>
        /// See super class.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        protected override void RenderChoiceList(HtmlTextWriter htmlWriter, IVariable variable)
        {
            if (variable.ChoiceList == null)
            {
                return;
            }

            var choiceList = this.Provider.GetChoices(variable.ChoiceList.Id).ToList();
            if (choiceList.Count > 0)
            {
                // A missing setting falls back to vertical; the value is lowercased so the
                // comparison below does not depend on case.
                var displayOrder = (this.Provider.GetSetting<string>(ChoiceControlSettings.DisplayOrder) ?? "vertical").ToLowerInvariant();
                htmlWriter.AddAttribute("data-role", "controlgroup");
                htmlWriter.AddAttribute("data-type", displayOrder.ToLowerInvariant());
                // data-maxanswers is written only when a limit is configured.
                var maxAllowedAnswers = this.Provider.GetSetting<int?>(MultipleChoiceSettings.MaxAllowedAnswers);
                if (maxAllowedAnswers != null)
                {
                    htmlWriter.AddAttribute("data-maxanswers", maxAllowedAnswers.Value.ToString());
                }

                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Fieldset);
                this.RenderLegend(htmlWriter);
                var answer = this.GetAnswerForRender(variable);
                // Horizontal groups put every open end after the closing fieldset so they stay out
                // of the row of choices; vertical groups put each open end right under its choice.
                if (displayOrder == "horizontal")
                {
                    choiceList.ForEach(choice => this.RenderChoice(htmlWriter, variable, choice, answer));
                    htmlWriter.RenderEndTag(); // fieldset
                    this.RenderOpenEnds(htmlWriter, variable, answer);
                }
                else
                {
                    foreach (var choice in choiceList)
                    {
                        this.RenderChoice(htmlWriter, variable, choice, answer);
                        this.RenderOpenEnd(htmlWriter, variable, choice, answer);
                    }

                    htmlWriter.RenderEndTag(); // fieldset
                }
            }
        }

        /// <summary>
        /// Displays the legend of the question, since it's a group of choices.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        protected void RenderLegend(HtmlTextWriter htmlWriter)
        {
            this.RenderText(htmlWriter, HtmlTextWriterTag.Legend, this.Provider.GetShortText(), "questionText", "questionTextContainer");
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

            var choices = this.Provider.GetChoices(variable.ChoiceList.Id).ToList();

            // With no choices, no select and no open ends are written.
            if (choices.Count() > 0)
            {
                this.RenderDropDownListHeader(htmlWriter, variable);
                var currentAnswer = this.GetAnswerForRender(variable);
                choices.ForEach(choice => this.RenderChoice(htmlWriter, variable, choice, currentAnswer, "option"));
                this.RenderDropDownListFooter(htmlWriter, variable);
                // In a drop-down the open ends follow the select and are always hidden until their
                // choice is selected.
                this.RenderOpenEnds(htmlWriter, variable, currentAnswer, true);
            }
        }

        /// <summary>
        /// Renders the dropdown list's header.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        public virtual void RenderDropDownListHeader(HtmlTextWriter htmlWriter, IVariable variable)
        {
            this.RenderVariableLabel(htmlWriter, variable);
            this.RenderAttributes(htmlWriter, variable);
            htmlWriter.AddAttribute("data-theme", "c");
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "dropDown");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
            this.RenderEmptyOptionChoice(htmlWriter, variable);
        }

        /// <summary>
        /// Renders the footer of the dropdown list.
        /// This just closes the tag.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        public virtual void RenderDropDownListFooter(HtmlTextWriter htmlWriter, IVariable variable)
        {
            htmlWriter.RenderEndTag(); // <select>
        }

        /// <summary>
        /// Renders all the open ends controls associated to choices.
        /// The open ends are always displayed after the choices are
        /// displayed.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        /// <param name="answer">See super class.</param>
        /// <param name="forceDisplayWhenSelected">See super class.</param>
        protected void RenderOpenEnds(HtmlTextWriter htmlWriter, IVariable variable, Answer answer, bool forceDisplayWhenSelected = false)
        {
            // Assumes ChoiceList is not null; callers check that before calling here.
            var openEnds = variable.ChoiceList.Choices.Where(c => c.OpenEnd != OpenEndType.None).ToArray();
            if (openEnds != null && openEnds.Count() > 0)
            {
                foreach (var choice in openEnds)
                {
                    // With more than one open end, each is forced to show only when its choice is
                    // selected.
                    bool inline = openEnds.Where(c => c.OpenEnd != OpenEndType.None).Count() > 1;
                    RenderOpenEnd(htmlWriter, variable, choice, answer, forceDisplayWhenSelected || inline, false);
                }
            }
        }

        /// <summary>
        /// Renders an open end control.
        /// </summary>
        /// <param name="htmlWriter">See super class.</param>
        /// <param name="variable">See super class.</param>
        /// <param name="choice">See super class.</param>
        /// <param name="answer">See super class.</param>
        /// <param name="inline">See super class.</param>
        /// <param name="forceDisplayWhenSelected">See super class.</param>
        protected override void RenderOpenEnd(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer answer, bool forceDisplayWhenSelected, bool inline = false)
        {
            var isSelected = IsChoiceSelected(choice, answer);
            var value = GetChoiceOpenEndValue(choice, answer);
            if (choice.OpenEnd != OpenEndType.None)
            {
                var controlName = GetChoiceOpenEndId(variable, choice);
                var choiceId = GetChoiceId(variable, choice);
                var cssClass = "openEnd";

                // Only hide if the user has specified it
                if (choice.OpenEndDisplayWhenSelected == true || forceDisplayWhenSelected)
                {
                    cssClass = ConcatCssClasses(cssClass, "openEndHidden");

                    // Hide the open-end only if the associated choice is selected
                    if (!isSelected)
                    {
                        htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                    }
                }

                // Unselected open ends are disabled, so their text is not posted.
                if (!isSelected)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                }

                // Display the maximum allowed size
                if (choice.OpenEndMaxLength != null)
                {
                    htmlWriter.AddAttribute(HtmlTextWriterAttribute.Maxlength, choice.OpenEndMaxLength.ToString());
                }

                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);
                htmlWriter.AddAttribute("data-choiceid", choiceId);
                htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);
                // WriteEncodedText escapes the stored text before it goes into the textarea.
                if (value != null)
                {
                    htmlWriter.WriteEncodedText(value);
                }
                htmlWriter.RenderEndTag();
            }
        }

        /// <summary>
        /// Retrieve the answer
        /// </summary>
        /// <param name="variable">See super class.</param>
        /// <returns>See super class.</returns>
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            var answer = base.GetAnswerFromForm(variable);
            // Assumes the base never returns null here; a null answer would throw.
            if (!answer.IsEmpty)
            {
                // The posted value is one comma-separated string, for example "1,3", which becomes
                // two mentions; empty entries are dropped.
                var formMentions = new List<string>((answer.GetFirstMention().Value ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
                // Mentions are cleared and rebuilt so that each choice gets its own mention with
                // its open-end text.
                answer.ClearMentions();
                for (var i = 0; i < formMentions.Count; i++)
                {
                    var choice = formMentions[i];
                    string openEndFormValue = null;

                    // Update the open end of that choice (even thogh it may not be visible)
                    if (variable.ChoiceList != null)
                    {
                        var dbChoice = variable.ChoiceList.GetByValue(choice);
                        // Open-end text is read only for choices that have an open end; unknown
                        // values are kept with no open end.
                        if (dbChoice != null && dbChoice.OpenEnd != OpenEndType.None)
                        {
                            openEndFormValue = this.GetFormValue(GetChoiceOpenEndId(variable, dbChoice));
                        }
                    }

                    answer.AddMention(choice, openEndFormValue);
                }
            }

            return answer;
        }
    }
}
