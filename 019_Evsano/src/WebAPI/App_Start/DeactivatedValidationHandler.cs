/*
 * Logs a validation failure as a warning instead of rejecting the request, so the filter that
 * called it sets no response and the action still runs.
 */
using Evsano.Framework.Security;
using System.Net;
using System.Net.Http;
using Torrira.Diagnostic;

namespace Evsano.WebAPI.App_Start
{
    public class DeactivatedValidationHandler : IValidationHandler
    {
        public void HandleError<T>(HttpRequestMessage request, HttpStatusCode statusCode, T value)
        {
            // The value is reduced to its ToString text, so a JObject of errors is logged as its
            // JSON.
            HandleError(request, statusCode, value.ToString());
        }

        public void HandleError(HttpRequestMessage request, HttpStatusCode statusCode, string message)
        {
            Logger.Warning((int?)statusCode, message: "Deactivated WebAPI validation", action: $"{request.Method} {request.GetRouteData().Route.RouteTemplate}: {message}");
        }
    }

}
