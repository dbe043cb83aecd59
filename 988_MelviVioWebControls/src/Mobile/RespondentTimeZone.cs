/*
 * Mobile time-zone choice control that marks posted answers as time-zone system answers and, when
 * nothing was posted, prefills the answer from the current respondent's stored time zone.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace MelviVio.Web.Controls.Mobile
{
    public class RespondentTimeZone : BaseSystemChoiceControl
    {
        protected override Answer GetAnswerFromForm(IVariable variable)
        {
            var answer = base.GetAnswerFromForm(variable) as SystemAnswer;
            if (answer != null && !answer.IsEmpty)
            {
                answer.Type = SystemAnswerType.TimeZone;
            }

            return answer;
        }

        protected override Answer GetAnswerForRender(IVariable variable)
        {
            var answer = GetAnswerFromForm(variable) as SystemAnswer;
            // Example: with no posted value and a respondent time zone set, a new answer holding
            // that zone is returned. Without a respondent or a zone, the empty or null answer is
            // returned as is.
            if (answer == null || answer.IsEmpty)
            {
                if (Provider.CurrentRespondent != null && !string.IsNullOrWhiteSpace(Provider.CurrentRespondent.TimeZone))
                {
                    answer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.TimeZone, Provider.CurrentMatrix, Provider.CurrentRespondent.TimeZone.ToString());
                }
            }

            return answer;
        }
    }
}
