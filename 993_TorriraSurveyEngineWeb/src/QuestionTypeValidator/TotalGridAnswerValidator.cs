/*
 * Validates total grids, where each column's values must add up to a range. PreValidateAnswer
 * resets the stored values, and ValidateAnswer runs once per variable to record its parsed number
 * under the answer's matrix. PostValidateAnswer then sums each column's variables per matrix and
 * compares the sum with the column's MinValue and MaxValue settings. Errors from this class are
 * merged with those of GridAnswerValidator.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelviVio.Web.Controls.Grids;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class TotalGridAnswerValidator : GridAnswerValidator
    {
        /// <summary>
        /// Maps a matrix number to variable names and their parsed values, kept from
        /// PreValidateAnswer through PostValidateAnswer.
        /// </summary>
        private IDictionary<int, IDictionary<string, decimal>> matricesValues;
        public override IEnumerable<AnswerError> PreValidateAnswer()
        {
            this.matricesValues = new Dictionary<int, IDictionary<string, decimal>>();

            return base.PreValidateAnswer();
        }

        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            ICollection<AnswerError> errors = new LinkedList<AnswerError>();

            // Creates the store if PreValidateAnswer was not called first.
            if (this.matricesValues == null)
            {
                this.matricesValues = new Dictionary<int, IDictionary<string, decimal>>();
            }
            IDictionary<string, decimal> variableValues = null;
            if (!matricesValues.TryGetValue(answer.Matrix, out variableValues))
            {
                variableValues = new Dictionary<string, decimal>();
                matricesValues.Add(answer.Matrix, variableValues);
            }

            // Open-end variables are never counted in the totals.
            if (!variable.HasOpenEnd)
            {
                ValidateNumericAnswer(answer, variable, errors, variableValues);
            }

            // Base errors follow this class's errors, and duplicates under AnswerError equality
            // are dropped.
            return errors.Union(base.ValidateAnswer(variable, answer)).Distinct();
        }

        private void ValidateNumericAnswer(Answer answer, IVariable variable, ICollection<AnswerError> errors, IDictionary<string, decimal> variableValues)
        {
            var mentions = answer.GetMentions();
            foreach (Mention mention in mentions)
            {
                decimal numberValue;
                // An unparsable value adds InvalidNumber with the text as "val" and is left out of
                // the total.
                if (!decimal.TryParse(mention.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out numberValue))
                {
                    var param = new Dictionary<string, object>() {
                        { "val", mention.Value}
                    };
                    var error = new AnswerError(MessageCodeType.InvalidNumber, null, param);
                    errors.Add(error);
                }
                else
                {
                    // Each variable may store one value per matrix, since Dictionary.Add throws
                    // when the name is already present.
                    variableValues.Add(variable.Name, numberValue);
                }
            }
        }

        /// <summary>
        /// Parses bounds with decimal.TryParse's default culture rules. The returned parameters
        /// hold "min" and "max" only for bounds that parsed, and they fill the error message.
        /// </summary>
        private Dictionary<string, object> GetColumnAnswerMinMaxValue(VariableColumn column,out decimal? minimumValue, out decimal? maximumValue) 
        {
            var lowerBound = column.SettingProvider.GetSetting<string>("MinValue");
            var upperBound = column.SettingProvider.GetSetting<string>("MaxValue");

            var param = new Dictionary<string, object>();
            decimal value;
            if (decimal.TryParse(lowerBound, out value))
            {
                minimumValue = value;
                param.Add("min", value);
            }
            else
            {
                minimumValue = null;
            }
            if (decimal.TryParse(upperBound, out value))
            {
                maximumValue = value;
                param.Add("max", value);
            }
            else
            {
                maximumValue = null;
            }

            return param;
        }

        public override IEnumerable<AnswerError> PostValidateAnswer()
        {
            ICollection<AnswerError> errors = new LinkedList<AnswerError>();
            // Checks every column against every matrix; e.g. column variables A, B, C with A=30
            // and B=50 stored give a total of 80.
            foreach (VariableColumn column in Grid.Columns)
            {
                foreach (IDictionary<string, decimal> variableValues in matricesValues.Values)
                {
                    // A matrix with no parsed values is skipped, so an empty grid never fails the
                    // minimum.
                    if (variableValues.Any())
                    {
                        decimal totalValue = 0;
                        foreach (IVariable variable in Grid.GetColumnVariables(column))
                        {
                            if (variableValues.ContainsKey(variable.Name))
                                totalValue += variableValues[variable.Name];
                        }
                        decimal? minimumValue, maximumValue;
                        var param = GetColumnAnswerMinMaxValue(column, out minimumValue, out maximumValue);

                        // The upper bound is checked only when the lower bound holds; e.g. a total
                        // of 80 against MinValue 100 and MaxValue 120 gives OutOfBounds.
                        if (minimumValue.HasValue && totalValue < minimumValue)
                        {
                            string lowerBoundMessage = column.SettingProvider.GetTranslatableSetting<string>("LowerBoundNotFulfilledMessage");
                            // When both bounds are set, the shared OutOfBounds code is used so
                            // the message can name the whole range.
                            MessageCodeType messageCode = maximumValue != null ? MessageCodeType.OutOfBounds : MessageCodeType.LowerBoundNotFulfilled;
                            // A configured translatable message is preferred over the default
                            // message for the code.
                            if (string.IsNullOrWhiteSpace(lowerBoundMessage))
                            {
                                lowerBoundMessage = this.Provider.GetDefaultErrorMessage(messageCode);
                            }

                            errors.Add(new AnswerError(messageCode, lowerBoundMessage, param));
                        }
                        else if (maximumValue.HasValue && totalValue > maximumValue)
                        {
                            string upperBoundMessage = column.SettingProvider.GetTranslatableSetting<string>("UpperBoundNotFulfilledMessage");
                            // As with the lower bound, OutOfBounds is used when both bounds are
                            // set.
                            MessageCodeType messageCode = minimumValue != null ? MessageCodeType.OutOfBounds : MessageCodeType.UpperBoundNotFulfilled;
                            if (string.IsNullOrWhiteSpace(upperBoundMessage))
                            {
                                upperBoundMessage = this.Provider.GetDefaultErrorMessage(messageCode);
                            }

                            errors.Add(new AnswerError(messageCode, upperBoundMessage, param));
                        }
                    }
                }
            }

            // Base post-validation errors are appended and duplicates are dropped.
            return errors.Union(base.PostValidateAnswer()).Distinct();
        }
    }
}
