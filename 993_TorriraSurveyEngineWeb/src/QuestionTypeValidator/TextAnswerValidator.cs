/*
 * Checks free-text answers. When running ValidateChoice over the mentions reports false, each
 * mention is checked for maximum length, casing and input mask, and one error is collected per
 * failing check. The casing step rewrites the mention text rather than rejecting it.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyControls;
using System;
using System.Collections.Generic;
using static Evsano.API.SurveyControls.WebControlSettings;
using Torrira.SentimentAnalysis;
using Evsano.API;

namespace Torrira.SurveyEngine.Web.QuestionTypeValidator;

public class TextAnswerValidator : BaseAnswerValidator
{
    public override IEnumerable<AnswerError> ValidateAnswer(IVariable _variable, Answer _answer)
    {
        List<AnswerError> errors = [];

        // A true result from the choice pass returns no errors; the text checks below each run
        // independently, so one answer can collect several errors.
        if (!ExecuteValidationOnEveryMention(ValidateChoice, _variable, _answer))
        {
            if (!ExecuteValidationOnEveryMention(ValidateMaxCharacterLength, _variable, _answer))
            {
                errors.Add(GetMaxLengthQuestionSettingError());
            }
            if (!ExecuteValidationOnEveryMention(ValidateLetterConstraint, _variable, _answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidTextFormat));
            }
            if (!ExecuteValidationOnEveryMention(ValidateInputMask, _variable, _answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidTextFormat));
            }
        }

        return errors;
    }

    /// <summary>
    /// Applies the CaseMode setting by rewriting the mention value in place and returns true in
    /// every case. For example, FirstLetterCaps turns abc into Abc, and AllCaps turns it into ABC.
    /// With no setting the value is left unchanged.
    /// </summary>
    protected bool ValidateLetterConstraint(IVariable _variable, Mention _mention)
    {
        CasingConstraint? casingConstraint = GetSetting<CasingConstraint?>("CaseMode");
        if (casingConstraint != null)
        {
            switch ((CasingConstraint)casingConstraint)
            {
                case CasingConstraint.AllCaps:
                    _mention.Value = _mention.Value.ToUpper();
                    break;
                case CasingConstraint.FirstLetterCaps:
                    //Added length check to prevent error in case of complete numeric input.
                    if (_mention.Value.Length > 0)
                    {
                        char[] characters = _mention.Value.ToCharArray();
                        characters[0] = Char.ToUpper(characters[0]);
                        _mention.Value = new String(characters);
                    }
                    break;
            }
        }

        return true;
    }
}
