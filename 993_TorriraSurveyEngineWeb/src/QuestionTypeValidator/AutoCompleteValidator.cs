/*
 * Checks auto-complete answers by requiring every mention's value to match a choice in the
 * variable's choice list, unless the InvalidAsOpenEnd setting allows unmatched text.
 */
using System.Collections.Generic;

using Evsano.API;
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class AutoCompleteValidator : BaseAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            var errors = new List<AnswerError>();

            var hasOtherOption = GetSetting<bool>("InvalidAsOpenEnd", variable);
            var valid = ExecuteValidationOnEveryMention(ValidateChoice, variable, answer);

            // A null answer or one with no mentions counts as valid, because the mention loop
            // finds nothing to reject.
            if (!valid && !hasOtherOption) errors.Add(new AnswerError(Evsano.API.Enums.MessageCodeType.InvalidAnswer));
            return errors;
        }
    }
}
