/*
 * Validates a lookup table as a whole rather than per variable. ValidateAnswer only records the
 * largest mention count seen, and PostValidateAnswer turns that count into required, minimum and
 * maximum errors. The count lives on the instance between calls, so PreValidateAnswer has to run
 * first to reset it.
 */
namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    public class LookupTableAnswerValidator : BaseAnswerValidator
    {
        // By not using <see cref="AnswerCollection.MentionsCount()"/> we avoid the "who[row,col]" mentions that are inserted in lookup tables.
        private int maxMentionsCount;

        public override IEnumerable<AnswerError> PreValidateAnswer()
        {
            maxMentionsCount = 0;
            return base.PreValidateAnswer();
        }

        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            if (answer != null)
            {
                // Keeps the maximum rather than the sum; answers with 2, 5 and 3 mentions leave 5.
                maxMentionsCount = Math.Max(maxMentionsCount, answer.Mentions.Count);
            }

            return Enumerable.Empty<AnswerError>();
        }

        public override IEnumerable<AnswerError> PostValidateAnswer()
        {
            var errors = new List<AnswerError>();

            // The required check applies only when the project's InputRequired setting is on and
            // AnswerRequired is Yes. An empty table then gets only IncompleteAnswer, and no min or
            // max checks run.
            if (Torrira.SurveyEngine.BLL.Context.RespondentContext.Current.Project.Settings.InputRequired && Provider.AnswerRequired == AnswerRequired.Yes && maxMentionsCount == 0)
            {
                errors.Add(new AnswerError(MessageCodeType.IncompleteAnswer));
            }
            else
            {
                if (maxMentionsCount > 0)
                {
                    var minAnswers = Provider.GetSetting<int?>("MinRequiredAnswers");
                    var maxAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");

                    // Limits apply only when set and above 0. For example, MinRequiredAnswers 3
                    // with a count of 2 adds InvalidChoicesMin with min 3.
                    if (minAnswers.HasValue && minAnswers > 0 && maxMentionsCount < minAnswers) errors.Add(new AnswerError(MessageCodeType.InvalidChoicesMin, Provider.GetDefaultErrorMessage(MessageCodeType.InvalidChoicesMin), new Dictionary<string, object>() { { "min", minAnswers } }));

                    if (maxAnswers.HasValue && maxAnswers > 0 && maxMentionsCount > maxAnswers) errors.Add(new AnswerError(MessageCodeType.InvalidChoicesMax, Provider.GetDefaultErrorMessage(MessageCodeType.InvalidChoicesMax), new Dictionary<string, object>() { { "max", maxAnswers } }));
                }
            }

            return errors;
        }

        /// <summary>
        /// The per-variable value and open-end checks always pass; completeness is judged in
        /// PostValidateAnswer.
        /// </summary>
        public override bool HasAnswerValues(IVariable variable, Answer answer) { return true; }

        public override bool AreOpenEndsValid(IVariable variable, Answer answer) { return true; }
    }
}
