/*
 * Contract for reporting a request error with a status code, carrying either a typed value or a
 * plain message.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace Evsano.WebAPI.App_Start
{
    public interface IValidationHandler
    {
        void HandleError<T>(HttpRequestMessage request, HttpStatusCode statusCode, T value);
        void HandleError(HttpRequestMessage request, HttpStatusCode statusCode, string message);
    }
}
