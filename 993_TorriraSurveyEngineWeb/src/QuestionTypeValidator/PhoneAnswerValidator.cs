/*
 * Checks phone answers entered as free text. When a mention is not a listed choice, the answer is
 * checked against the maximum length and, unless EnforceValidation is false, against
 * Validator.ValidatePhone.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.Utilities;
using System.Collections.Generic;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    public class PhoneAnswerValidator : TextAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable _variable, Answer _answer)
        {
            var errors = new List<AnswerError>();
            
            if (!ExecuteValidationOnEveryMention(ValidateChoice, _variable, _answer))
            {
                if (!ExecuteValidationOnEveryMention(ValidateMaxCharacterLength, _variable, _answer))
                {
                    errors.Add(GetMaxLengthQuestionSettingError());
                }
                
                if (!ExecuteValidationOnEveryMention(ValidatePhoneNumber, _variable, _answer))
                {
                    errors.Add(new AnswerError(Evsano.API.Enums.MessageCodeType.InvalidTextFormat));
                }
            }
            return errors;
        }

        private bool ValidatePhoneNumber(IVariable _variable, Mention _mention)
        {
            // An unset EnforceValidation setting means the phone check runs.
            var enforceValidation = this.GetSetting<bool?>("EnforceValidation") ?? true;
            return enforceValidation ? Validator.ValidatePhone(_mention.Value) : true;
        }
    }
}
