/*
 * Validates slider answers. Discrete variables must match a listed choice or the no-answer value,
 * and all other variables must be numbers between the MinValue and MaxValue settings or equal
 * NoAnswerValue. Each check adds at most one error for the whole answer.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class SliderAnswerValidator : ChoiceAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable _variable, Answer _answer)
        {
            var errors = new List<AnswerError>();

            if (_variable.VariableTypeEnum == VariableType.Discrete)
            {
                if (!ExecuteValidationOnEveryMention(ValidateChoice, _variable, _answer))
                {
                    errors.Add(new AnswerError(MessageCodeType.InvalidAnswer));
                }
            }
            else
            {
                if (!ExecuteValidationOnEveryMention(ValidateBounds, _variable, _answer))
                {
                    errors.Add(new AnswerError(MessageCodeType.OutOfBounds));
                }
            }
            return errors;
        }

        private bool TryParse(string value, out decimal number)
        {
            // Uses invariant culture without thousands separators, so "1.5" parses but "1,5" does
            // not.
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private bool ValidateBounds(IVariable _variable, Mention _mention)
        {
            if (TryParse(_mention.Value, out decimal value))
            {
                var lowerBoundString = GetSetting<string>("MinValue");
                var upperBoundString = GetSetting<string>("MaxValue");

                // Parse the bounds from strings
                if (!TryParse(lowerBoundString, out decimal lowerBound))
                {
                    // A missing or unparsable bound leaves that side open; e.g. MinValue "0" with
                    // no MaxValue accepts 0 up to decimal.MaxValue.
                    lowerBound = decimal.MinValue;
                }

                if (!TryParse(upperBoundString, out decimal upperBound))
                {
                    upperBound = decimal.MaxValue;
                }

                // Boundaries are included in the valid range
                if (value >= lowerBound && value <= upperBound)
                {
                    return true;
                }
            }

            // Non-numeric or out-of-range values still pass if they equal NoAnswerValue exactly
            // and case-sensitively.
            var noAnswerValue = GetSetting<string>("NoAnswerValue");
            return _mention.Value.Equals(noAnswerValue);
        }

        //This function was designed to check the validity of user input.
        //It ensures that the input value corresponds to a valid choice as defined by the system.
        protected override bool ValidateChoice(IVariable variable, Mention mention)
        {
            var noAnswerValue = GetSetting<string>("NoAnswerValue");

            // A blank setting falls back to "0".
            if (string.IsNullOrWhiteSpace(noAnswerValue))
            {
                noAnswerValue = "0";
            }

            // Without a choice list every mention is rejected, including the no-answer value.
            if (variable.ChoiceList != null && variable.ChoiceList.Choices.Count() > 0)
            {
                var matchingChoice = variable.ChoiceList.Choices.FirstOrDefault(c => c.Value == mention.Value);

                if (matchingChoice != null)
                {
                    return true;
                }

                // Allows mentions holding the no-answer value.
                if (mention.Value.Equals(noAnswerValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
