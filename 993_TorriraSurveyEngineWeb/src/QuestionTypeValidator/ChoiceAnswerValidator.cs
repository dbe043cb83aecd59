/*
 * Validates a choice answer mention by mention: a value that fails ValidateChoice adds
 * InvalidAnswer, a required open end left blank adds IncompleteAnswer, and otherwise each
 * mention's open-end text is checked against its choice's minimum and maximum length. Length
 * errors come from GetValidationErrorsOnEveryMention, which prefixes each message with the
 * choice's text in the provider's language. An open end counts as required when the mention's
 * choice is visible, has an open end and does not have EnforceOpenEnd set to false.
 * DragDropRanking and ImageAreaSelector questions never require one.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using MelviVio.Web.Controls.Manager;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class ChoiceAnswerValidator : BaseAnswerValidator
    {
        /// <summary>
        /// The choice check and the required-open-end check each add at most one error for the
        /// whole answer, however many mentions fail them.
        /// </summary>
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            var errors = new List<AnswerError>();

            if (!ExecuteValidationOnEveryMention(ValidateChoice, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidAnswer));
            }

            if (!ExecuteValidationOnEveryMention(ValidateRequiredOpenEndIsNotEmpty, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.IncompleteAnswer));
            }
            else  //if the open end has mandatorily to have answer, don't check for min/max length
            {
                // Length errors are per mention, so two mentions with too-short text give two
                // separate errors.
                errors.AddRange(GetValidationErrorsOnEveryMention(GetMinCharacterLengthError, variable, answer));
                errors.AddRange(GetValidationErrorsOnEveryMention(GetMaxCharacterLengthError, variable, answer));
            }

            return errors;
        }

        // collects the errors of every mention as a list, each message prefixed with the choice text
        // used to validate the presence of errors in the answer
        protected IEnumerable<AnswerError> GetValidationErrorsOnEveryMention(Func<IVariable, Mention, AnswerError> Validate, IVariable variable, Answer answer)
        {
            // A null answer yields no length errors at all.
            if (answer == null) return Enumerable.Empty<AnswerError>();

            List<AnswerError> errors = new List<AnswerError>();
            foreach (var key in answer.Mentions.Keys)
            {
                var mention = answer.Mentions[key];
                var error = Validate(variable, mention);

                if (error != null)
                {
                    // Expects a choice whose value matches the mention; Enumerable.First throws
                    // when none does.
                    var matchingChoice = variable.ChoiceList.Choices.First(x => x.Value == mention.Value);
                    string text = mention.Value;
                    // With no texts the raw value labels the error; otherwise a text in
                    // Provider.Language is required, e.g. value "3" with text "Other" gives
                    // "Other: " plus the message.
                    if (matchingChoice.Texts.Count() > 0)
                    {
                        text = matchingChoice.Texts.First(t => t.Language == Provider.Language).Text;
                    }
                    // Changes the message on the error object that the validator returned.
                    error.Message = text + ": " + error.Message;
                    errors.Add(error);
                }
            }

            return errors;
        }

        /// <summary>
        /// No error when the mention has no matching choice or no open-end text. The limit is
        /// OpenEndMaxLength, or DEFAULT_MAXIMUM_LENGTH when unset, measured after
        /// ReplaceInvalidCharacters; e.g. a limit of 10 and 12 remaining characters gives a
        /// maximum-length error.
        /// </summary>
        protected AnswerError GetMaxCharacterLengthError(IVariable variable, Mention mention)
        {
            var choice = GetMentionChoice(variable, mention);

            if (choice == null || mention.OpenEnd == null)
            {
                return null;
            }

            if (ValidateMaxCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd).Length, choice.OpenEndMaxLength ?? DEFAULT_MAXIMUM_LENGTH))
            {
                return null;
            }

            return GetMaximumLengthError(choice.OpenEndMaxLength ?? DEFAULT_MAXIMUM_LENGTH);
        }

        protected AnswerError GetMinCharacterLengthError(IVariable variable, Mention mention)
        {
            var choice = GetMentionChoice(variable, mention);

            // An optional open end may be left empty, but once text is typed it must still meet
            // the minimum.
            if (!IsMentionContainingEnforcedOpenEnd(variable, mention) && string.IsNullOrEmpty(mention.OpenEnd))
            {
                return null;
            }

            // A minimum of null or 0 means no minimum.
            if (mention.OpenEnd == null || choice.OpenEndMinLength == null || choice.OpenEndMinLength == 0)
            {
                return null;
            }

            if (ValidateMinCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd).Length, choice.OpenEndMinLength.Value))
            {
                return null;
            }

            return GetMinimumLengthError(choice.OpenEndMinLength ?? default(int));
        }

        /// <summary>
        /// Fails only when the open end is required and its text is null, empty or only whitespace,
        /// since trimming turns "  " into "".
        /// </summary>
        protected bool ValidateRequiredOpenEndIsNotEmpty(IVariable variable, Mention mention)
        {
            if (ShouldValidateOpenEnd(variable, mention))
            {
                return !string.IsNullOrEmpty(mention.OpenEnd?.Trim());
            }

            return true;
        }

        private bool ShouldValidateOpenEnd(IVariable variable, Mention mention)
        {
            return IsOpenEndAllowed(variable) && IsMentionContainingEnforcedOpenEnd(variable, mention);
        }

        private bool IsOpenEndAllowed(IVariable variable)
        {
            // Compares type names, not the types themselves.
            return new[] {typeof(DragDropRanking), typeof(ImageAreaSelector)}.All(t => t.Name != variable.Question.Type.Name);
        }

        protected bool IsMentionContainingEnforcedOpenEnd(IVariable variable, Mention mention)
        {
            var choice = GetMentionChoice(variable, mention);
            
            // Unknown or hidden choices never require an open end.
            if (choice == null || !choice.Visible)
            {
                return false;
            }

            return ChoiceHasOpenEnd(choice) && IsChoiceOpenEndRequired(choice);
        }

        private bool IsChoiceOpenEndRequired(IChoice choice)
        {
            // An unset EnforceOpenEnd means the open end is required.
            if (choice.EnforceOpenEnd.HasValue)
            {
                return choice.EnforceOpenEnd.Value;
            }
            
            return true;
        }

        private bool ChoiceHasOpenEnd(IChoice choice)
        {
            return choice.OpenEnd != OpenEndType.None;
        }
    }
}
