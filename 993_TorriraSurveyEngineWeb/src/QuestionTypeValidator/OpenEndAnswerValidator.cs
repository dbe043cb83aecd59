/*
 * Checks open-ended text answers. When any mention's Value is not a listed choice, the mentions go
 * through minimum and maximum length, letter-casing and input-mask checks, and each failed check
 * adds its own error. Answers whose mentions all match choices get no text checks.
 */
namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using System.Collections.Generic;

    using Evsano.API;
    using Evsano.API.Entities;
    using static Evsano.API.SurveyControls.WebControlSettings;

    public class OpenEndAnswerValidator : BaseAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable _variable, Answer _answer)
        {
            var errors = new List<AnswerError>();

            if (!ExecuteValidationOnEveryMention(ValidateChoice, _variable, _answer))
            {
                if (!ExecuteValidationOnEveryMention(ValidateMinCharacterLength, _variable, _answer))
                {
                    errors.Add(GetMinLengthQuestionSettingError());
                }

                if (!ExecuteValidationOnEveryMention(ValidateMaxCharacterLength, _variable, _answer))
                {
                    errors.Add(GetMaxLengthQuestionSettingError());
                }

                if (!ExecuteValidationOnEveryMention(ValidateLetterConstraint, _variable, _answer))
                {
                    errors.Add(new AnswerError(Evsano.API.Enums.MessageCodeType.InvalidTextFormat));
                }

                // The mask is matched against Value, whereas the length checks above measure
                // OpenEnd.
                if (!ExecuteValidationOnEveryMention(ValidateInputMask, _variable, _answer))
                {
                    errors.Add(new AnswerError(Evsano.API.Enums.MessageCodeType.InvalidTextFormat));
                }
            }

            return errors;
        }

        #region Protected Members

        /// <summary>
        /// Measures OpenEnd instead of Value, treating null as empty.
        /// </summary>
        protected override bool ValidateMaxCharacterLength(IVariable variable, Mention mention)
        {
            var maxLength = this.GetSetting<int?>("MaxAnswerLength") ?? DEFAULT_MAXIMUM_LENGTH;

            return ValidateMaxCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd ?? string.Empty).Length, maxLength);
        }

        /// <summary>
        /// A required answer gets a minimum of at least 1, so a blank open end fails even when
        /// MinAnswerLength is unset or 0. An optional answer with no setting gets 0. For example,
        /// required with setting 0 gives 1, and optional with setting 5 stays 5.
        /// </summary>
        protected override bool ValidateMinCharacterLength(IVariable variable, Mention mention)
        {
            var minLength = this.GetSetting<int?>("MinAnswerLength");
            var isRequired = IsAnswerRequired(variable);

            if (isRequired)
            {
                if (minLength == null || minLength.Value < 1) minLength = 1;
            }
            if (!isRequired && minLength == null)
            {
                minLength = 0;
            }

            return ValidateMinCharacterLength(ReplaceInvalidCharacters(mention.OpenEnd ?? string.Empty).Length, minLength.Value);
        }

        /// <summary>
        /// Never rejects. For AllCaps it uppercases the mention's Value, and for FirstLetterCaps it
        /// capitalizes the first character, changing the stored answer as a side effect. An unset
        /// CaseMode or another mode leaves the value unchanged.
        /// </summary>
        protected bool ValidateLetterConstraint(IVariable _variable, Mention _mention)
        {
            var caseMode = this.GetSetting<byte?>("CaseMode");
            if (caseMode.HasValue)
            {
                switch ((CasingConstraint)caseMode.Value)
                {
                    case CasingConstraint.AllCaps:
                        _mention.Value = _mention.Value.ToUpper();
                        break;

                    case CasingConstraint.FirstLetterCaps:
                        if (_mention.Value.Length > 0)
                        {
                            var chars = _mention.Value.ToCharArray();
                            chars[0] = char.ToUpper(chars[0]);
                            _mention.Value = new string(chars);
                        }
                        break;
                }
            }
            return true;
        }
        #endregion Protected Members
    }
}
