using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Torrira.SurveyEngine.API.SurveyEngine;
using Torrira.S2.Models;
using Torrira.SurveyEngine.BLL.Context;

namespace Torrira.S2.Converters
{
    /// <summary>
    /// The page validator's errors by variable; an error without its own text gets the survey's
    /// message for its code in the page language.
    /// </summary>
    public static class ValidationErrorConverter
    {
        public static IEnumerable<ValidationErrorModel> Convert(VariableErrorMessageCollection errors, string language)
        {
            if (errors == null)
                return Enumerable.Empty<ValidationErrorModel>();

            return errors.SelectMany(variable => variable.Value.Select(error => new ValidationErrorModel
            {
                VariableName = variable.Key,
                Code = error.Code,
                Message = error.HasMessage ? error.Message : RespondentContext.Current.Project.Messages.GetMessage(language ?? "en", error.Code),
                IsSoftPrompt = error.IsSoftPrompt
            })).ToList();
        }
    }
}
