/*
 * Flattens a Web API model-state dictionary into a JSON object that maps each field key with
 * errors to one message string.
 */
using System.Linq;
using System.Web.Http.ModelBinding;
using Newtonsoft.Json.Linq;

namespace Evsano.WebAPI.Converters
{
    public static class ModelStateConverter
    {
        public static JObject Convert(ModelStateDictionary modelState)
        {
            var jsonResult = new JObject();
            foreach (var key in modelState.Keys)
            {
                var state = modelState[key];
                if (state.Errors.Any())
                {
                    // Messages are joined with single spaces; keys without errors are left out of
                    // the result.
                    jsonResult[key] = string.Join(" ", state.Errors.Select(error => GetErrorMessage(error)));
                }
            }
            return jsonResult;
        }

        /// <summary>
        /// Uses the exception's message only when ErrorMessage is null or empty and an exception
        /// exists.
        /// </summary>
        public static string GetErrorMessage(ModelError error)
        {
            if (string.IsNullOrEmpty(error.ErrorMessage) && error.Exception != null)
            {
                return error.Exception.Message;
            }
            else
            {
                return error.ErrorMessage;
            }
        }
    }
}
