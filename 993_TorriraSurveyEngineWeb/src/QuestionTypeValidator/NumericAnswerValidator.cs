namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using System.Collections.Generic;
    using Evsano.API.SurveyEngine;

    /// <summary>
    /// Answer validator for Numeric question
    /// </summary>
    public class NumericAnswerValidator : TextAnswerValidator
    {
        /// <summary>
        /// Validate respondent's answer against question's settings
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="answer">Answer response received</param>
        /// <returns></returns>
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            // The decimals check and the bounds check run independently, so one answer can return
            // two errors.
            List<AnswerError> errors = new List<AnswerError>();
            // Make sure some results have been provided
            if (!this.ExecuteValidationOnEveryMention(this.ValidateChoice, variable, answer))
            {
                // Check whether numeric value
                if (!this.ExecuteValidationOnEveryMention(this.ValidateNumericValue, variable, answer))
                {
                    errors.Add(new AnswerError(MessageCodeType.InvalidNumber));
                }
                else
                {
                    // Validate number of decimals
                    if (!this.ExecuteValidationOnEveryMention(this.ValidateNumberOfDecimals, variable, answer))
                    {
                        // Too many decimals reuses the not-a-number code.
                        errors.Add(new AnswerError(MessageCodeType.InvalidNumber));
                    }

                    // If numeric value, validate bounds
                    AnswerError boundsArror = this.ExecuteValidationOnEveryMention(this.ValidateBounds, variable, answer);
                    if (boundsArror != null)
                    {
                        errors.Add(boundsArror);
                    }
                }
            }
            return errors;
        }

        /// <summary>
        /// Parse a numeric value using the invariant culture
        /// </summary>
        /// <param name="value">Sting value to parse</param>
        /// <param name="number">Output number or value 0 if parsing fail</param>
        /// <returns>True if string value could be parsed to number, otherwise false</returns>
        private bool TryParse(string value, out decimal number)
        {
            // Float with the invariant culture accepts "1.5" and "1e3" but rejects "1,5" and
            // thousands separators.
            return decimal.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// Check whether a number is numeric value
        /// </summary>
        /// <param name="variable">Question variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        private bool ValidateNumericValue(IVariable variable, Mention mention)
        {
            decimal value;
            return this.TryParse(mention.Value, out value);
        }

        /// <summary>
        /// Check whether the value falls outside the range of the specified bounds
        /// </summary>
        /// <param name="value">Value to check</param>
        /// <param name="minValue">Lower bound</param>
        /// <param name="maxValue">Upper bound</param>
        /// <returns>True when both bounds are set and the value falls outside them</returns>
        private bool IsOutOfBounds(decimal value, decimal minValue, decimal maxValue)
        {
            // Only true when both bounds are set. A single bound is handled by the above-maximum
            // or below-minimum checks in ValidateBounds.
            return minValue != decimal.MinValue && maxValue != decimal.MaxValue && 
                (value < minValue || value > maxValue);
        }

        /// <summary>
        /// Validate minimum and maximum bounds of the answer
        /// </summary>
        /// <param name="variable">Question level variable</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        private AnswerError ValidateBounds(IVariable variable, Mention mention)
        {
            decimal value;
            if (this.TryParse(mention.Value, out value))
            {
                decimal minimum, maximum;
                string minValue = GetSettingWithRecall("MinValue");
                string maxValue = GetSettingWithRecall("MaxValue");
                // A missing or non-numeric bound leaves that side open through the sentinel
                // values.
                if (!this.TryParse(minValue, out minimum))
                {
                    minimum = decimal.MinValue;
                }

                if (!this.TryParse(maxValue, out maximum))
                {
                    maximum = decimal.MaxValue;
                }

                if (this.IsOutOfBounds(value, minimum, maximum))
                {
                    return new AnswerError(Evsano.API.Enums.MessageCodeType.OutOfBounds, Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.OutOfBounds), new Dictionary<string, object>{
                    { "min", minimum },
                    { "max", maximum } });
                }
                else 
                {
                    // Reversed bounds report the range error even when the value lies between
                    // them.
                    if (minimum > maximum)
                    {
                        return new AnswerError(Evsano.API.Enums.MessageCodeType.OutOfBounds, Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.OutOfBounds), new Dictionary<string, object>{
                    { "min", minimum },
                    { "max", maximum } });                    
                    }

                    // Reached with only one bound set, since a value outside two real bounds was
                    // caught above.
                    if (value > maximum)
                    {
                        return new AnswerError(Evsano.API.Enums.MessageCodeType.UpperBoundNotFulfilled, Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.UpperBoundNotFulfilled), new Dictionary<string, object>{
                        { "max", maximum } });
                    }

                    if (value < minimum)
                    {
                        return new AnswerError(Evsano.API.Enums.MessageCodeType.LowerBoundNotFulfilled, Provider.GetDefaultErrorMessage(Evsano.API.Enums.MessageCodeType.LowerBoundNotFulfilled), new Dictionary<string, object>{
                        { "min", minimum } });
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Validate insertion of decimal value base on decimal setting
        /// </summary>
        /// <param name="variable">Variable created when entity was created</param>
        /// <param name="mention"></param>
        /// <returns></returns>
        private bool ValidateNumberOfDecimals(IVariable variable, Mention mention)
        {
            decimal value;
            if (this.TryParse(mention.Value, out value))
            {
                int? decimalValue = GetSetting<int?>("NumberOfDecimals");
                // The decimal type supports a scale of at most 28. Missing or out-of-range
                // settings place no limit on decimals.
                if (decimalValue.HasValue && decimalValue >= 0 && decimalValue <= 28)
                {
                    // With 2 decimals, 1.234 rounds to 1.23 and fails, while 1.230 equals 1.23 and
                    // passes.
                    return value == decimal.Round(value, decimalValue.Value);
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
