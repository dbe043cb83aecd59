/*
 * Builds HTTP requests for an SMS hub service, with logging and error handling from the generic
 * web API helpers. Every request targets the URL given at construction and uses the caller's
 * method and content type.
 */
using System.Net;
using Torrira.StateManagement;

namespace Evsano.Data
{
    public class TorriraSmsHubProxy : WebAPIProxy, ITorriraSmsHubProxy
    {
        private readonly string apiUrl;
        public TorriraSmsHubProxy(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider, string apiUrl) : base(stateProvider, contextInfoProvider, sessionProvider)
        {
            logger = new WebAPILogger("Torrira SMS Hub", jsonSerializerSettings);
            errorHandler = new WebAPIErrorHandler(logger, jsonSerializerSettings);
            this.apiUrl = apiUrl;
            // This changes the process-wide TLS setting for all ServicePointManager connections,
            // not just this proxy's.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public override HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string apiKey, string contentType, bool longRequest = false)
        {
            var request = WebRequest.CreateHttp(apiUrl);
            request.Method = method.ToString();
            request.ContentType = contentType;
            return request;
        }
    }
}
