/*
 * Reports IncompleteAnswer when the provider marks the question as required and the answer is
 * flagged empty; the answer must not be null.
 */
using System.Collections.Generic;

using Evsano.API;
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class RequiredAnswerValidator : BaseAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            var errors = new List<AnswerError>();

            if (IsAnswerRequired(variable) && answer.IsEmpty)
            {
                errors.Add(new AnswerError(Evsano.API.Enums.MessageCodeType.IncompleteAnswer));
            }

            return errors;
        }
    }
}
