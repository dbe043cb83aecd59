/*
 * Renders a textarea for free text, followed by the choice list, whose inputs are named with a
 * "C-" prefix so they post apart from the text. On post, non-blank text is stored as a mention
 * under the AnswerCode setting. Only when the text is blank is the selected choice used.
 */
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;

namespace MelviVio.Web.Controls.Mobile
{
    internal class OpenEndAnswer : BaseTextControl
    {
        #region Overriden Methods

        public override void RenderContent(HtmlTextWriter htmlWriter)
        {
            IVariable variable = GetFirstVariable();

            RenderQuestionShortLabel(htmlWriter);

            // The base attributes are queued before the class, so both end up on the textarea.
            RenderAttributes(htmlWriter, variable);

            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "textArea");

            htmlWriter.RenderBeginTag(HtmlTextWriterTag.Textarea);

            string value = string.Empty,
                    openEnd = string.Empty;

            Mention mention = GetFirstMention(variable);
            if (mention != null)
            {
                value = mention.Value;
                openEnd = mention.OpenEnd;
            }

            IChoice choice = null;
            // The saved value is looked up in the choice list to tell a saved choice apart from
            // saved text.
            if (!string.IsNullOrEmpty(value) && variable.ChoiceList != null)
            {
                choice = variable.ChoiceList.GetByValue(value);
            }

            // The saved open-end text is shown only when the value is not a visible choice. So a
            // selected visible choice leaves the textarea empty.
            if (choice == null || !choice.Visible)
            {
                htmlWriter.Write(openEnd);
            }

            htmlWriter.RenderEndTag();                      

            // The choice list comes after the closed textarea, not inside it.
            RenderChoiceList(htmlWriter, variable);
        }

        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // The answer starts with no mentions. If both the text and the choice are empty, it is
            // returned that way.
            Answer answer = new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, false);

            string textboxValue = GetFormValue(GetValidControlName(variable));
            if (!string.IsNullOrWhiteSpace(textboxValue))
            {
                // A blank AnswerCode setting falls back to code "0".
                string code = Provider.GetSetting<string>("AnswerCode");

                if (string.IsNullOrWhiteSpace(code))
                {
                    code = "0";
                }

                //Open ends don't get specifies added at the moment, no need for the last parameter
                answer.AddMention(code, textboxValue);
            }
            //Check if a choice has been selected instead
            else
            {
                // The choice inputs post under the prefixed name built by
                // GetValidChoiceControlName.
                textboxValue = GetFormValue(GetValidChoiceControlName(variable));

                AddMentionToAnswer(variable, answer, textboxValue);
            }

            return answer;
        }

        protected override string GetValidChoiceControlName(IVariable variable)
        {
            // For a control name N, the choice inputs are named "C-N".
            string baseName = GetValidControlName(variable);

            return string.Format("C-{0}", baseName);
        }

        #endregion
    }
}
