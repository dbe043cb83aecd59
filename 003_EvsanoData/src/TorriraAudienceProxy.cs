/*
 * Builds HTTP requests for an audience service, with logging and error handling from the generic
 * web API helpers. Every request goes to the API URL given at construction. It carries the
 * caller's method, content type and api-key header, plus a timeout read from configuration.
 */
using Evsano.Framework.Configuration;
using System.Net;
using Torrira.StateManagement;

namespace Evsano.Data
{
    public class TorriraAudienceProxy : WebAPIProxy, ITorriraAudienceProxy
    {
        public string ApiUrl
        {
            get; private set;
        }

        public TorriraAudienceProxy(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider, string apiUrl) : base(stateProvider, contextInfoProvider, sessionProvider)
        {
            logger = new WebAPILogger("Torrira Audience", jsonSerializerSettings);
            errorHandler = new WebAPIErrorHandler(logger, jsonSerializerSettings);
            // This sets the process-wide TLS setting, so constructing the proxy affects every
            // other ServicePointManager-based connection in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            this.ApiUrl = apiUrl;
        }

        public override HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string apiKey, string contentType, bool longRequest = false)
        {
            // The timeout is in milliseconds. It defaults to 3000, which is 3 seconds, when
            // TorriraAudience_Timeout is not configured.
            int timeout = ConfigManager.ApplicationConfig.GetInt("TorriraAudience_Timeout", 3000);
            var request = (HttpWebRequest)WebRequest.Create(ApiUrl);
            request.UserAgent = "Acuity";
            request.ContentType = contentType;
            request.Method = method.ToString();
            request.Headers["api-key"] = apiKey;
            request.Timeout = timeout;
            return request;
        }
    }
}
