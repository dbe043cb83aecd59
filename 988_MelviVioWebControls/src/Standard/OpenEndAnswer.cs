using System.Collections.Generic;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveySimulator;

namespace MelviVio.Web.Controls.Standard
{
    /// <summary>
    /// A free-text answer box. Typed text is stored as the open end of a mention whose value is the
    /// AnswerCode setting. When no text is given, a choice such as a missing-data code can be
    /// posted through a separate control name.
    /// </summary>
    internal class OpenEndAnswer : BaseTextControl
    {
        #region Overrides

        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            base.RenderAttributes(htmlWriter, variable);

            string height = Provider.GetSetting<string>("Height");

            if (!string.IsNullOrEmpty(height))
            {
                // The setting is read a second time, and this relies on it returning the same
                // height as the check above.
                htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.Height, Provider.GetSetting<string>("Height"));
            }
        }

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            IVariable variable = GetFirstVariable();

            RenderAttributes(htmlWriter, variable);
            RenderClassAttribute(htmlWriter, "textArea");
            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);

            string value = string.Empty;
            string openend = string.Empty;

            var mention = GetFirstMention(variable);
            if (mention != null)
            {
                value = mention.Value;
                openend = mention.OpenEnd;
            }

            IChoice choice = null;
            // Checks whether the stored value is a choice code. The text is shown only when no
            // choice matches or the matched choice is hidden, so a visible missing-data choice
            // leaves the box empty.
            if (!string.IsNullOrEmpty(value) && variable.ChoiceList != null)
            {
                choice = variable.ChoiceList.GetByValue(value);
            }

            if (choice == null || !choice.Visible)
            {
                // The text is encoded because it is user input written inside the textarea.
                htmlWriter.WriteEncodedText(openend);
            }

            htmlWriter.RenderEndTag(); // End textarea tag

            RenderChoiceList(htmlWriter, variable);
        }

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            Answer answer = new Evsano.API.Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);
            string formValue = GetFormValue(GetValidControlName(variable));

            // Whitespace-only text counts as no answer and falls through to the choice control.
            if (!string.IsNullOrWhiteSpace(formValue))
            {
                //"Get the code for being open-end" - there's currently no way to map open-end answers
                //to a specific value without a flow that picks out this variable and assigns it to a 
                //hidden field, hence we resort to SetData.. but we can at least get the code.. so what
                //we'll assume that if it's open-end, then there either MUST be value, since it's going
                //to be set with a string, or missing data
                string answerValue = Provider.GetSetting<string>("AnswerCode");

                if (string.IsNullOrWhiteSpace(answerValue))
                {
                    // A blank AnswerCode falls back to "0", the same fallback used in
                    // GetSimulatedAnswer.
                    answerValue = "0";
                }

                answer.AddMention(answerValue, formValue);
            }
            else
            {
                formValue = GetFormValue(GetValidChoiceControlName(variable));

                AddMentionToAnswer(variable, answer, formValue);
            }

            return answer;
        }

        protected override string GetValidChoiceControlName(IVariable variable)
        {
            var baseName = GetValidControlName(variable);

            // The prefix keeps the choice control's form name apart from the textarea's. For
            // example, a control name of Q1 gives C-Q1 for the choice.
            return $"C-{baseName}";
        }

        protected override void RenderOpenEnd(HtmlTextWriter htmlWriter, IVariable variable, IChoice choice, Answer answer, bool forceDisplayWhenSelected, bool inline = false)
        {
            // You can't have an open end on an open end
            // So don't do anything here
        }

        #endregion Overrides

        #region Panel Simulation

        public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
        {
            Answer answer = base.GetSimulatedAnswer(variable, choiceProbabilities);

            string answerValue = Provider.GetSetting<string>("AnswerCode");

            if (string.IsNullOrWhiteSpace(answerValue))
            {
                answerValue = "0";
            }

            // We don't ever use the value for an open-end answer, as we interpret the empty text as
            // valid missing data; so we arbitrarily set the openend as the same as the value; but the
            // answer will end up empty.

            var mention = answer.GetFirstMention();
            // This assumes the base simulation always returns at least one mention. The simulated
            // value moves into the open end, and the mention value is replaced by the answer code,
            // matching GetAnswerFromForm.
            mention.OpenEnd = mention.Value;
            mention.Value = answerValue;

            return answer;
        }

        #endregion Panel Simulation
    }
}
