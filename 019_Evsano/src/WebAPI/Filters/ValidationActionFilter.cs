/*
 * Action filter that stops an action when model binding left invalid state: it converts the errors
 * to JSON, logs them, and answers 400 with them as the body. Subclasses can replace the
 * model-state source, the logging or the response through the virtual hooks, as the deactivable
 * filter does for the response.
 */
using Evsano.WebAPI.Converters;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.Filters {
    public class ValidationActionFilter : ActionFilterAttribute {
        public override void OnActionExecuting(HttpActionContext context) {
            var state = GetModelState(context.ModelState);

            if (!state.IsValid) {
                JObject errors = ModelStateConverter.Convert(state);

                LogErrors(context, errors);
                SendErrorResponse(context, errors);
            }
        }

        virtual protected ModelStateDictionary GetModelState(ModelStateDictionary modelState) {
            return modelState;
        }

        /// <summary>
        /// Setting Response ends the action early. An override that sets nothing lets the action
        /// run despite invalid state.
        /// </summary>
        virtual protected void SendErrorResponse(HttpActionContext context, JObject errors) {
            context.Response = context.Request.CreateResponse(HttpStatusCode.BadRequest, errors);
        }

        virtual protected void LogErrors(HttpActionContext context, JObject errors) {
            Logger.Error(ex: null, message: $"Web API - Validation Error - Request message {errors}");
        }
    }

}
