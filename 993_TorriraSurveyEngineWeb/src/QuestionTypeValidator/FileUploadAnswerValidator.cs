/*
 * Checks file upload answers: each mention's Value is JSON that deserializes into FileUploadInfo,
 * and the file upload validator the Provider supplies for the variable checks it, first for type
 * and then for size.
 */
namespace Torrira.SurveyEngine.Web.QuestionTypeValidator
{
    using System.Collections.Generic;

    using Evsano.API;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.SurveyEngine;

    using Newtonsoft.Json;

    public class FileUploadAnswerValidator : BaseAnswerValidator
    {
        public override IEnumerable<AnswerError> ValidateAnswer(IVariable variable, Answer answer)
        {
            var errors = new List<AnswerError>();

            // Size is checked only after every mention passes the type check, so at most one error
            // is returned.
            if (!ExecuteValidationOnEveryMention(ValidateType, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidFileType));
            }
            else if (!ExecuteValidationOnEveryMention(ValidateSize, variable, answer))
            {
                errors.Add(new AnswerError(MessageCodeType.InvalidFileSize));
            }

            return errors;
        }

        protected bool ValidateType(IVariable variable, Mention mention)
        {
            // Value text that is not valid JSON makes DeserializeObject throw instead of producing
            // a validation error.
            var info = JsonConvert.DeserializeObject<FileUploadInfo>(mention.Value);
            return Provider.GetFileUploadValidator(variable).ValidateType(info);
        }

        protected bool ValidateSize(IVariable variable, Mention mention)
        {
            var validator = Provider.GetFileUploadValidator(variable);
            var info = JsonConvert.DeserializeObject<FileUploadInfo>(mention.Value);
            return validator.ValidateSize(info);
        }
    }
}
