/*
 * Accepts every signature answer: ValidateAnswer returns no errors, and all other behavior comes
 * from BaseAnswerValidator.
 */
using System.Collections.Generic;
using Evsano.API;
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class SignatureValidator : BaseAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            return new AnswerError[0];
        }
    }
}
