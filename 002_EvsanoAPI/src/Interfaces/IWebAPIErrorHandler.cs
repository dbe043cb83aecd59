/*
 * Declares one handler for a WebException; system, route and authorization are optional.
 */
using System.Net;

namespace Evsano.API.Interfaces
{
    public interface IWebAPIErrorHandler
    {
        void HandleWebException(WebException ex, bool system = false, string route = "", string authorization = "");
    }
}
