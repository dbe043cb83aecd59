/*
 * Rejects a request on validation failure: each overload throws HttpResponseException, which Web
 * API returns as the response.
 */
using Evsano.Framework.Security;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Web;
using System.Web.Http;

namespace Evsano.WebAPI.App_Start
{
    public class DefaultValidationHandler : IValidationHandler
    {
        public void HandleError<T>(HttpRequestMessage request, HttpStatusCode statusCode, T value)
        {
            // The value becomes the negotiated body, while the string overload wraps the message
            // in an HttpError.
            throw new HttpResponseException(request.CreateResponse(statusCode, value));
        }

        public void HandleError(HttpRequestMessage request, HttpStatusCode statusCode, string message)
        {
            throw new HttpResponseException(request.CreateErrorResponse(statusCode, message));
        }
    }
}
