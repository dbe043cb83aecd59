/*
 * Validates a choice question whose answers are spread across several variables, by counting valid
 * mentions across all of them and judging the total afterwards. PreValidateAnswer resets the
 * shared mentionsCount. ValidateAnswer then runs for each variable: it adds that answer's mentions
 * when all of them pass ValidateChoice, and it checks character lengths. PostValidateAnswer turns
 * the count into incomplete, minimum or maximum errors. Carrousel questions differ: their limits
 * are checked against each statement's own answer, and carrousels without checkboxes are held to
 * exactly one choice. The calls must come in that order, or the count will be stale or partial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{

    public class MultipleVariablesChoiceAnswerValidator : ChoiceAnswerValidator
    {
        /// <summary>
        /// Running total of counted mentions, shared between the per-variable ValidateAnswer calls
        /// and PostValidateAnswer.
        /// </summary>
        private int mentionsCount;

        public override IEnumerable<AnswerError> PreValidateAnswer()
        {
            // Reset so mentions from an earlier validation pass do not inflate this pass's total.
            mentionsCount = 0;
            return base.PreValidateAnswer();
        }

        public override bool HasAnswerValues(IVariable variable, Answer answer)
        {
            return true;
        }

        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            List<AnswerError> errors = new List<AnswerError>();

            if (!answer.IsEmpty)
            {
                // Prevalidate all mentions before applying checks
                if (ExecuteValidationOnEveryMention(ValidateChoice, variable, answer))
                {
                    // An answer counts only if every mention passes ValidateChoice; for example,
                    // an answer with 3 mentions and one invalid adds 0, not 2.
                    mentionsCount += answer.Mentions.Count;
                }
            }

            // ----- Validate Min Character Length ---------
            if (!ExecuteValidationOnEveryMention(ValidateMinCharacterLength, variable, answer))
            {
                // Length checks run whether or not the answer is empty or was counted; each
                // failure adds its own InvalidNumber error, so one answer can yield two.
                errors.Add(new AnswerError(MessageCodeType.InvalidNumber));
            }

            // ----- Validate Max Character Length ---------
            if (!ExecuteValidationOnEveryMention(ValidateMaxCharacterLength, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidNumber));
            }

            return errors;
        }

        public override IEnumerable<AnswerError> PostValidateAnswer()
        {
            List<AnswerError> errors = new List<AnswerError>();
            var isRequiredForAllSubQuestions = RespondentContext.Current.Project.Settings.InputRequired;
            var questionType = Provider.GetQuestionTypeName();
            // Only Carrousel questions ask the provider for all variables; every other type passes
            // false.
            var getAllVariables = questionType == "Carrousel";
            var variables = Provider.GetVariables(getAllVariables);
            int? minRequiredAnswers = Provider.GetSetting<int?>("MinRequiredAnswers");
            int? maxAllowedAnswers = Provider.GetSetting<int?>("MaxAllowedAnswers");
            // A missing answer can be an error only when both the project-wide input setting and
            // the question's own required flag are on.
            var isAnswerRequired = isRequiredForAllSubQuestions && Provider.AnswerRequired == AnswerRequired.Yes;
            if (questionType == "Carrousel")
            {
                var subchceckboxType = Provider.GetSetting<string>("CarrouselChoiceListAnswerType");
                // Any sub-list type other than CheckBox allows exactly one choice per statement,
                // replacing the configured limits.
                if (subchceckboxType != "CheckBox")
                {
                    minRequiredAnswers = 1;
                    maxAllowedAnswers = 1;
                }
            }
            var answersForVariables = GetAnswersForVariables(Answers, variables);

            var messageCode = GetAnswersMessageStatusForQuestion(questionType, minRequiredAnswers, maxAllowedAnswers, variables, answersForVariables, isAnswerRequired);

            // For a required question, IncompleteAnswer wins. Otherwise min/max errors need at
            // least one counted mention. For example, a non-required, non-Carrousel question with
            // 0 mentions gets IncompleteAnswer as its status, but no error.
            if (isAnswerRequired && messageCode.HasValue && messageCode == MessageCodeType.IncompleteAnswer)
            {
                errors.Add(new AnswerError(MessageCodeType.IncompleteAnswer));
            }
            else if (mentionsCount > 0 && messageCode.HasValue)
            {
                switch (messageCode.Value)
                {
                    case MessageCodeType.InvalidChoicesMax:
                        // The max value is set whenever this case is reached, because
                        // InvalidChoicesMax is returned only when the limit has a value.
                        errors.Add(new AnswerError(MessageCodeType.InvalidChoicesMax, Provider.GetDefaultErrorMessage(MessageCodeType.InvalidChoicesMax), new Dictionary<string, object> { { "max", maxAllowedAnswers } }));
                        break;
                    case MessageCodeType.InvalidChoicesMin:
                        errors.Add(new AnswerError(MessageCodeType.InvalidChoicesMin, Provider.GetDefaultErrorMessage(MessageCodeType.InvalidChoicesMin), new Dictionary<string, object> { { "min", minRequiredAnswers.GetValueOrDefault(1) } }));
                        break;
                }
            }

            return errors;
        }

        /// <summary>
        /// Returns the first problem found, or null if there is none. Carrousel answers are checked
        /// statement by statement against the limits, while other types compare the running
        /// mentionsCount total with them.
        /// </summary>
        MessageCodeType? GetAnswersMessageStatusForQuestion(string questionType, int? minRequiredAnswers, int? maxAllowedAnswers, IEnumerable<IVariable> variables, IEnumerable<Answer> answers, bool isRequiredForQuestionAndStatement)
        {
            if (questionType == "Carrousel")
            {
                foreach (var answer in answers)
                {
                    // Answers come from the VariableId join, so each one has a variable with the
                    // same id.
                    var variable = variables.FirstOrDefault(x => x.Id == answer.VariableId);
                    if (isRequiredForQuestionAndStatement)
                    {
                        if (answer.IsEmpty)
                        {
                            // An empty statement whose skip logic evaluates true on the client
                            // side is excused instead of being marked incomplete.
                            if (variable.SkipLogic != null && ExecuteClientSideLogic(variable.SkipLogic, variable.Question))
                            {
                                continue;
                            }
                            return MessageCodeType.IncompleteAnswer;
                        }
                        if (minRequiredAnswers.HasValue && answer.Mentions.Count < minRequiredAnswers)
                        {
                            return MessageCodeType.InvalidChoicesMin;
                        }

                        if (maxAllowedAnswers.HasValue && answer.Mentions.Count > maxAllowedAnswers)
                        {
                            return MessageCodeType.InvalidChoicesMax;
                        }

                        continue;
                    }
                    // When not required, empty statements pass and only partly answered ones below
                    // the minimum fail; the maximum is not checked on this path.
                    if (minRequiredAnswers.HasValue && answer.Mentions.Count > 0 && answer.Mentions.Count < minRequiredAnswers)
                    {
                        return MessageCodeType.InvalidChoicesMin;
                    }
                }
            }
            else
            {
                // Zero counted mentions means incomplete, and this is checked before either limit.
                if (mentionsCount == 0)
                {
                    return MessageCodeType.IncompleteAnswer;
                }

                // A null or 0 limit disables that bound; for example, min 2 and max 3 with 4
                // mentions returns InvalidChoicesMax.
                if (minRequiredAnswers.HasValue && minRequiredAnswers > 0 && mentionsCount < minRequiredAnswers)
                {
                    return MessageCodeType.InvalidChoicesMin;
                }

                if (maxAllowedAnswers.HasValue && maxAllowedAnswers > 0 && mentionsCount > maxAllowedAnswers)
                {
                    return MessageCodeType.InvalidChoicesMax;
                }
            }
            return null;
        }

        IEnumerable<Answer> GetAnswersForVariables(IEnumerable<Answer> allAnswers, IEnumerable<IVariable> variables)
        {
            if (allAnswers != null && allAnswers.Any() && variables != null && variables.Any())
            {
                // Inner join on VariableId: answers without a matching variable are dropped, and a
                // duplicated variable id would repeat its answer.
                return allAnswers.Join(variables, answer => answer.VariableId, variable => variable.Id, (answer, variable) => answer);
            }
            return Enumerable.Empty<Answer>();
        }
    }
}
