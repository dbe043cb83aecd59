/*
 * Checks ranking answers. A blank mention (a gap) or two mentions with the same value produce one
 * InvalidRankingValue error with range 1 to MaxAllowedAnswers, or to the count of displayed
 * choices with non-blank values. The multiple-choice checks then add their own errors.
 */
namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using System.Collections.Generic;
    using System.Linq;

    using Evsano.API;
    using Evsano.API.Entities;

    public class RankingAnswerValidator : MultipleChoiceAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            var errors = new List<AnswerError>();
            // This sequence is lazy, so the choice logic runs only if a gap or repeat is found.
            var choices = GetSequencedChoices(variable);

            var hasGaps = AnswerHasGapsInRanking(answer);
            var hasRepeatedValues = AnswerHasRepeatedValues(answer);
            if (hasGaps || hasRepeatedValues)
            {
                var validChoices = choices.Count(choice => !string.IsNullOrWhiteSpace(choice.Value));
                // For example, five shown choices, one of them with a blank value, and no setting
                // give max 4.
                var maxAllowed = this.GetSetting<int?>("MaxAllowedAnswers", variable) ?? validChoices;

                var error = new AnswerError(Evsano.API.Enums.MessageCodeType.InvalidRankingValue, Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.InvalidRankingValue), new Dictionary<string, object>
                                                                                        {
                                                                                            { "min", 1 },
                                                                                            { "max", maxAllowed },
                                                                                        });
                errors.Add(error);
            }

            var multipleChoicesErrors = base.ValidateAnswer(variable, answer);
            errors.AddRange(multipleChoicesErrors);

            return errors;
        }

        private bool AnswerHasRepeatedValues(Answer answer)
        {
            var values = answer.GetMentions().Select(mention => mention.Value);
            // Values "1", "2", "2" give 2 distinct values out of 3, so this returns true.
            return !(values.Distinct().Count() == values.Count());
        }

        private bool AnswerHasGapsInRanking(Answer answer)
        {
            // A mention with a null or empty Value counts as an unranked slot.
            return answer.GetMentions().Any(mention => string.IsNullOrEmpty(mention.Value));
        }

        public override bool HasAnswerValues(IVariable variable, Answer answer)
        {
            // Unlike the base, blank mention values still count as answered, because
            // ValidateAnswer reports gaps itself.
            return answer != null && answer.Mentions.Keys.Any() && !answer.IsEmpty;
        }

        public override bool AreOpenEndsValid(IVariable variable, Answer answer)
        {
            return true;
        }
    }
}
