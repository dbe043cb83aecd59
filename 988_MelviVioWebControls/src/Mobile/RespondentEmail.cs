/*
 * Stores the email answer as a system answer of type Email. When the form gives no email, the
 * rendered value falls back to the current respondent's email.
 */
using System;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Mobile
{
    public class RespondentEmail : EmailAddressAnswer
    {
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            // A null variable gives a null answer instead of an exception.
            if (variable == null)
            {
                return null;
            }

            SystemAnswer answer = new SystemAnswer(variable.Id, variable.Name, Provider.CurrentMatrix, SystemAnswerType.Email);

            string text = GetFormValue(GetValidControlName(variable));

            // Empty input still returns an answer, just without a mention.
            if (!String.IsNullOrEmpty(text))
            {
                answer.AddMention(text);
            }
            return answer;
        }

        protected override Answer GetAnswerForRender(IVariable variable)
        {
            // The posted value wins. The respondent's stored email is used only when the posted
            // answer is null or empty.
            SystemAnswer respondentAnswer = (SystemAnswer)GetAnswerFromForm(variable);

            if (respondentAnswer == null || respondentAnswer.IsEmpty)
            {
                //1. get email address from current respondent
                if (Provider.CurrentRespondent != null)
                {
                    // With no current respondent, the null or empty posted answer is returned
                    // unchanged.
                    respondentAnswer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.Email, Provider.CurrentMatrix, Provider.CurrentRespondent.Email);
                }
            }
            return respondentAnswer;            
        }
    }
}
