/*
 * Handles the respondent's language as a system choice answer. The posted answer is marked as a
 * Language answer, and when the form gives nothing the respondent's stored language is used for
 * display.
 */
using System;
using System.Linq;
using System.Web.UI;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Mobile
{
    public class RespondentLanguage : BaseSystemChoiceControl
    {
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            SystemAnswer answer = (SystemAnswer)base.GetAnswerFromForm(variable);

            // The type is set only on a non-empty answer, so null or empty answers are returned as
            // the base built them.
            if (answer != null && !answer.IsEmpty)
            {
                answer.Type = SystemAnswerType.Language;
            }

            return answer;
        }

        protected override Answer GetAnswerForRender(IVariable variable)
        {
            // The posted language wins. With no posted value and no current respondent, the null
            // or empty answer is returned unchanged.
            SystemAnswer answer = (SystemAnswer)GetAnswerFromForm(variable);

            if (answer == null || answer.IsEmpty)
            {
                //1. get language from current respondent
                if (Provider.CurrentRespondent != null)
                {
                    answer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.Language, Provider.CurrentMatrix, Provider.CurrentRespondent.Language);
                }
            }

            return answer;
        }
    }
}
