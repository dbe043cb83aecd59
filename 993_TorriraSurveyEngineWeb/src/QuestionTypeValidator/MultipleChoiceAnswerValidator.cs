/*
 * Validates multiple-choice answers by adding exclusiveness and answer-count checks to the choice
 * and open-end checks. ValidateAnswer first resets the fields that hold the mention count and the
 * exclusive and soft-prompt flags, and the later checks read those fields. The exclusiveness check
 * has to run before the minimum check, because it is the only code that sets hasExclusiveChoice.
 * ForeachGrid answers skip every per-mention check but still get the minimum and maximum count
 * checks.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.Model.SAT.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class MultipleChoiceAnswerValidator : ChoiceAnswerValidator
    {
        /// <summary>
        /// Per-call state, refreshed at the start of each ValidateAnswer.
        /// </summary>
        private int mentionsCount;
        private bool hasExclusiveChoice;
        private bool hasSoftPromptChoice;

        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            var errors = new List<AnswerError>();

            mentionsCount = answer.Mentions.Count;
            hasExclusiveChoice = false;
            
            string softPromptChoiceCode = variable.Question?.GetSetting<string>("SoftPromptChoiceCode");
            // Selecting the soft-prompt choice turns off the minimum-answers check.
            hasSoftPromptChoice = softPromptChoiceCode != null && answer.Mentions.HasMentionValue(softPromptChoiceCode);
            
            // For ForeachGrid this check is skipped, so hasExclusiveChoice stays false and cannot
            // relax the minimum.
            if (answer.QuestionType != (int)QuestionTypes.ForeachGrid && !ExecuteValidationOnEveryMention(ValidateExclusiveness, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidAnswer));
            }

            if (answer.QuestionType != (int)QuestionTypes.ForeachGrid && !ExecuteValidationOnEveryMention(ValidateChoice, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidAnswer));
            }

            if (answer.QuestionType != (int)QuestionTypes.ForeachGrid && !ExecuteValidationOnEveryMention(ValidateRequiredOpenEndIsNotEmpty, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.IncompleteAnswer));
            }
            else if (answer.QuestionType != (int)QuestionTypes.ForeachGrid) //if the open end has mandatorily to have answer, don't check for min/max length
            {
                errors.AddRange(GetValidationErrorsOnEveryMention(GetMinCharacterLengthError, variable, answer));
                errors.AddRange(GetValidationErrorsOnEveryMention(GetMaxCharacterLengthError, variable, answer));
            }

            if (!ValidateMinRequiredAnswers(variable, answer))
            {
                // Re-reads the setting so the message can name the required minimum through the
                // "min" parameter.
                var minAnswers = GetSetting<int?>("MinRequiredAnswers", variable) ?? 0;
                errors.Add(new AnswerError(MessageCodeType.InvalidChoicesMin, Provider.GetDefaultErrorMessage(MessageCodeType.InvalidChoicesMin),
                    new Dictionary<string, object> { { "min", minAnswers } }));
            }

            if (!ValidateMaxAllowedAnswers(variable, answer))
            {
                var maxAnswers = GetSetting<int?>("MaxAllowedAnswers", variable) ?? 0;
                errors.Add(new AnswerError(MessageCodeType.InvalidChoicesMax, Provider.GetDefaultErrorMessage(MessageCodeType.InvalidChoicesMax),
                    new Dictionary<string, object> { { "max", maxAnswers } }));
            }

            return errors;
        }

        /// <summary>
        /// An exclusive choice is valid only as the sole mention; e.g. an exclusive choice plus one
        /// other gives mentionsCount 2 and fails.
        /// </summary>
        protected bool ValidateExclusiveness(IVariable variable, Mention mention)
        {
            if (variable.ChoiceList != null && variable.ChoiceList.Choices.Count() > 0)
            {
                var matchingChoice = variable.ChoiceList.Choices.FirstOrDefault(c => c.Value == mention.Value);

                if (matchingChoice != null && matchingChoice.Exclusive)
                {
                    hasExclusiveChoice = true;
                    return mentionsCount == 1;
                }
            }
            return true;
        }

        protected bool ValidateMinRequiredAnswers(IVariable variable, Answer answer)
        {
            var minAnswers = GetSetting<int?>("MinRequiredAnswers", variable) ?? 0;

            // Passes when no minimum is set, nothing is selected, or the soft-prompt choice is
            // selected, so an empty answer is not flagged here.
            if (minAnswers == 0 || !ShouldValidateAnswer())
            {
                return true;
            }

            // An exclusive choice satisfies any minimum; e.g. min 2 with one exclusive mention
            // passes.
            return mentionsCount >= minAnswers || hasExclusiveChoice;
        }

        protected bool ValidateMaxAllowedAnswers(IVariable variable, Answer answer)
        {
            var maxAnswers = GetSetting<int?>("MaxAllowedAnswers", variable) ?? 0;

            // 0 or unset means no cap; e.g. a maximum of 3 with 4 mentions fails.
            if (maxAnswers == 0)
            {
                return true;
            }

            return mentionsCount <= maxAnswers;
        }
        
        private bool ShouldValidateAnswer()
        {
            return mentionsCount > 0 && !hasSoftPromptChoice;
        }
    }
}
