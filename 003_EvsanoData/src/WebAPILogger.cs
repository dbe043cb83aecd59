/*
 * Writes HTTP requests and responses to the debug log, labeled with an API name. Each entry holds
 * the method or status, the address and the headers, serialized to JSON with the given settings,
 * followed by an optional body.
 */
using Evsano.API.Interfaces;
using Newtonsoft.Json;
using System.Net;
using Torrira.Diagnostic;

namespace Evsano.Data
{
    public class WebAPILogger : IWebAPILogger
    {
        /// <summary>
        /// The one-argument constructor leaves this null, and string.Format renders null as empty
        /// text.
        /// </summary>
        protected readonly string webApiName;
        protected readonly JsonSerializerSettings jsonSerializerSettings;

        public WebAPILogger(JsonSerializerSettings jsonSerializerSettings)
        {
            this.jsonSerializerSettings = jsonSerializerSettings;
        }

        public WebAPILogger(string webApiName, JsonSerializerSettings jsonSerializerSettings): this(jsonSerializerSettings)
        {
            this.webApiName = webApiName;
        }

        public void LogRequest(HttpWebRequest request, string body = null)
        {
            // The request's method, address and headers, serialized with the caller's settings
            // (Mono cannot serialize the HttpWebRequest itself: it throws SerializationException).
            string request_serialized = JsonConvert.SerializeObject(new { request.Method, request.RequestUri, Headers = request.Headers.ToString() }, jsonSerializerSettings);
            Logger.Debug("{0} API [{1}] request\n{2}\n\n{3}", webApiName, request.Method, request_serialized, body);
        }

        public void LogResponse(HttpWebResponse response, string content = null)
        {
            string response_serialized = JsonConvert.SerializeObject(new { response.StatusCode, response.ResponseUri, Headers = response.Headers.ToString() }, jsonSerializerSettings);
            // response.Method echoes the request's method, so the request and response entries
            // carry the same bracketed verb.
            Logger.Debug("{0} API [{1}] response\n{2}\n\n{3}", webApiName, response.Method, response_serialized, content);
        }
    }
}
