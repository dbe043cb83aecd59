/*
 * Points the shared proxy at an API whose base address is given to the constructor. It authorizes
 * with a Bearer token and adds no session headers.
 */
namespace Evsano.Data
{
    using Evsano.API.Interfaces;
    using Newtonsoft.Json;
    using System;
    using System.Net;
    using Torrira.StateManagement;

    public class MarketSightProxy : WebAPIProxy, IMarketSightProxy
    {
        public string BaseUrl { get; private set; }

        public MarketSightProxy(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider, string baseUrl): base(stateProvider, contextInfoProvider, sessionProvider)
        {
            // Replaces the base settings before the logger and error handler are built, so both
            // receive these.
            jsonSerializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            logger = new WebAPILogger("Market Sight", jsonSerializerSettings);
            errorHandler = new MarketSightErrorHandler(logger, jsonSerializerSettings);
            BaseUrl = baseUrl;
        }

        /// <summary>
        /// The default of true applies only to calls made through a MarketSightProxy reference.
        /// Calls from WebAPIProxy's own methods use the base declaration's false. A long request
        /// gets 60 minutes, 3,600,000 ms.
        /// </summary>
        public override HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string authorization, string contentType, bool longRequest = true)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl + "/" + url);
            request.UserAgent = "Acuity";

            request.ContentType = contentType;
            request.Method = method.ToString();

            if (!string.IsNullOrWhiteSpace(authorization))
            {
                request.Headers["Authorization"] = "Bearer " + authorization;
            }

            if (longRequest)
            {
                request.Timeout = (int)new TimeSpan(0, 60, 0).TotalMilliseconds;
            }

            return request;
        }
    }
}
