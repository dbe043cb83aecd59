namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SurveyEngine;
    using Evsano.Utilities;
    using System.Collections.Generic;

    /// <summary>
    /// Email Validator
    /// </summary>
    public class EmailAddressAnswerValidator : TextAnswerValidator
    {
        /// <summary>
        /// Validate respondent's Email answer against question's settings
        /// </summary>
        /// <param name="_variable">Variable created when entity was created</param>
        /// <param name="_answer">Answer response received</param>
        /// <returns></returns>
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable _variable, Answer _answer)
        {
            List<AnswerError> errors = new List<AnswerError>();

            // Make sure some results have been provided
            if (!this.ExecuteValidationOnEveryMention(this.ValidateChoice, _variable, _answer))
            {
                // The length and e-mail checks are independent, so both errors can be returned
                // together.
                if (!this.ExecuteValidationOnEveryMention(this.ValidateMaxCharacterLength, _variable, _answer))
                {
                    errors.Add(GetMaxLengthQuestionSettingError());
                }

                if (!this.ExecuteValidationOnEveryMention(this.ValidateEmailAddress, _variable, _answer))
                {
                    errors.Add(new AnswerError(MessageCodeType.InvalidEmailAddress));
                }
            }
            return errors;
        }

        /// <summary>
        /// Validate Email address with help of 'Validator' from utilities
        /// Validate enforce validity options is true
        /// </summary>
        /// <param name="_variable">Variable created when entity was created</param>
        /// <param name="_mention"></param>
        /// <returns></returns>
        private bool ValidateEmailAddress(IVariable _variable, Mention _mention)
        {
            bool? enforceValidation = this.GetSetting<bool?>("EnforceValidation");
            // Validation is enforced when the setting is absent. Only an explicit false turns it
            // off.
            return enforceValidation ?? true ? Validator.ValidateEmail(_mention.Value) : true;
        }
    }
}
