/*
 * Declares logging of an HttpWebRequest and an HttpWebResponse, each with optional text.
 */
using System.Net;

namespace Evsano.API.Interfaces
{
    public interface IWebAPILogger
    {
        void LogRequest(HttpWebRequest request, string body = null);
        void LogResponse(HttpWebResponse response, string content = null);
    }
}
