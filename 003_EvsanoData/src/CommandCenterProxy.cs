/*
 * Builds and sends requests to an API whose base address is SitesInfo.Current.CommandCenterAPIUrl,
 * on top of the shared WebAPIProxy pipeline. CreateAPIRequest adds the caller's Client
 * authorization and, from the session store, the working-context headers and language. The private
 * system variant swaps in a System authorization and lets callers override the context. Paged
 * results arrive as a JSON array with their counts in response headers, and system GET replies are
 * cached in the state store by route.
 */
namespace Evsano.Data
{
    using Evsano.API.DTO;
    using Evsano.API.Interfaces;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using Torrira.StateManagement;

    public class CommandCenterProxy : WebAPIProxy, ICommandCenterProxy
    {
        /// <summary>
        /// The base constructor runs first and fills jsonSerializerSettings, so the logger and
        /// error handler built here share its settings: nulls included, invariant culture.
        /// </summary>
        public CommandCenterProxy(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider): base(stateProvider, contextInfoProvider, sessionProvider)
        {
            logger = new WebAPILogger("Command Center", jsonSerializerSettings);
            errorHandler = new WebAPIErrorHandler(logger, jsonSerializerSettings);
        }

        public override HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string authorization, string contentType, bool longRequest = false)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}", SitesInfo.Current.CommandCenterAPIUrl, url));
            request.UserAgent = "Command Center Client";
            // Starts at zero for bodiless requests; AddRequestContent sets the real length when a
            // body is written.
            request.ContentLength = 0;
            request.ContentType = contentType;
            request.Method = method.ToString();

            if (!string.IsNullOrWhiteSpace(authorization))
            {
                request.Headers["Authorization"] = "Client " + authorization;
            }

            // Both context headers are added only when the context name is non-blank, so a session
            // holding just the id adds neither.
            int contextId = this.session.GetValue<int>("CommandCenterContextId");
            string context = this.session.GetValue<string>("CommandCenterContext");
            if(!string.IsNullOrWhiteSpace(context))
            {
                request.Headers["WorkingContextId"] = contextId.ToString();
                request.Headers["WorkingContext"] = context;
            }

            string language = this.session.GetValue<string>("TorriraLanguage");
            if (!string.IsNullOrWhiteSpace(language))
            {
                request.Headers[HttpRequestHeader.AcceptLanguage] = language;
            }

            if (longRequest)
            {
                // Ten minutes is 600,000 ms; otherwise HttpWebRequest keeps its default of 100
                // seconds.
                request.Timeout = (int)new TimeSpan(0, 10, 0).TotalMilliseconds;
            }

            return request;
        }

        private HttpWebRequest CreateSystemAPIRequest(string url, HttpRequestMethod method, string authorization, int? contextId = null, string context = null, bool longRequest = false)
        {
            // Null authorization keeps CreateAPIRequest from adding a Client header, so the System
            // value set next is the only one.
            HttpWebRequest request = CreateAPIRequest(url, method, null, "application/json; charset=utf-8", longRequest);
            request.Headers["Authorization"] = "System " + authorization;

            // Each explicit argument wins over its session value on its own, so passing only
            // contextId still takes the name from the session. If the caller passes a blank
            // context, this block is skipped and the session headers already set stay.
            contextId = contextId ?? this.session.GetValue<int>("CommandCenterContextId");
            context = context ?? this.session.GetValue<string>("CommandCenterContext");
            if (!string.IsNullOrWhiteSpace(context))
            {
                request.Headers["WorkingContextId"] = contextId.ToString();
                request.Headers["WorkingContext"] = context;
            }

            return request;
        }

        /// <summary>
        /// With X-Total-Count 250 and X-Displayed-Count 25, TotalRecords is 250 and
        /// TotalDisplayedRecords 25. A missing or non-numeric header makes int.Parse throw, and
        /// that exception is not a WebException, so it propagates out of ExecuteDataTableRequest.
        /// </summary>
        private DataTableResultDTO<T> CreateDataTableResponse<T>(HttpWebResponse response, int echo, IEnumerable<T> data)
        {
            return new DataTableResultDTO<T>
            {
                Echo = echo,
                TData = data,
                TotalRecords = int.Parse(response.Headers.Get("X-Total-Count")),
                TotalDisplayedRecords = int.Parse(response.Headers.Get("X-Displayed-Count"))
            };
        }

         /// <summary>
         /// Sends GET when data is null and POST with a JSON body otherwise, then pairs the
         /// deserialized array with tableParams.Echo. Unlike the other paths, it writes nothing to
         /// the logger.
         /// </summary>
         public DataTableResultDTO<T> ExecuteDataTableRequest<T>(string route, string authorization, DataTableParamsDTO tableParams, object data = null, bool longRequest = false)
        {
            try
            {
                var q = route + tableParams.ToQueryString(!route.Contains('?'));

                HttpRequestMethod method = (data == null) ? HttpRequestMethod.GET : HttpRequestMethod.POST;
                // Having no contentType argument, this binds to the four-argument base overload,
                // which supplies the JSON content type.
                HttpWebRequest request = CreateAPIRequest(q, method, authorization, longRequest: longRequest);
                if (data != null)
                {
                    this.AddRequestContent(request, JsonConvert.SerializeObject(data, jsonSerializerSettings));
                }

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                string response_content = response.GetResponseContent();

                // An empty body returns before any count header is read.
                if (string.IsNullOrEmpty(response_content))
                {
                    return new DataTableResultDTO<T>();
                }

                IEnumerable<T> tdata = JsonConvert.DeserializeObject<IEnumerable<T>>(response_content, jsonSerializerSettings);
                return this.CreateDataTableResponse<T>(response, tableParams.Echo, tdata);
            }
            catch (WebException e)
            {
                this.errorHandler.HandleWebException(e);
            }

            return new DataTableResultDTO<T>();
        }

        /// <summary>
        /// Follows the same steps as the base ExecuteRequest (build, write body, log, send, log)
        /// but with system headers. Returns an empty string when a WebException was handled.
        /// </summary>
        protected string ExecuteSystemRequest(string route, string authorization, HttpRequestMethod method, object data = null, int? contextId = null, string context = null)
        {
            string responseContent = string.Empty;
            try
            {
                HttpWebRequest request = CreateSystemAPIRequest(route, method, authorization, contextId, context);
                string dataAsString = null;
                if (data != null)
                {
                    dataAsString = JsonConvert.SerializeObject(data, jsonSerializerSettings);
                    this.AddRequestContent(request, dataAsString);
                }
                logger.LogRequest(request, dataAsString);

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                responseContent = response.GetResponseContent();
                logger.LogResponse(response, responseContent);
            }
            catch (WebException e)
            {
                this.errorHandler.HandleWebException(e);
            }
            return responseContent;
        }

        public string ExecuteSystemGetRequest(string route, string authorization, int? contextId = null, string context = null)
        {
            // The cache key is the route alone, so calls with another authorization or context get
            // the first stored reply. Only null triggers a fetch, so an empty string stored after
            // a handled failure keeps being returned.
            string response = this.state.GetValue<string>(route);
            if (response == null)
            {
                response = this.ExecuteSystemRequest(route, authorization, HttpRequestMethod.GET, null, contextId, context);
                this.state.SetValue(route, response);
            }
            return response;
        }

        public void ExecuteSystemPutRequest(string route, string authorization, object data = null, int? contextId = null, string context = null)
        {
            this.ExecuteSystemRequest(route, authorization, HttpRequestMethod.PUT, data, contextId, context);
        }

        /// <summary>
        /// The reply is deserialized into the same type that was posted; a blank reply gives
        /// default(T).
        /// </summary>
        public T ExecuteSystemPostRequest<T>(string route, string authorization, T data, int? contextId = null, string context = null)
        {
            string response = this.ExecuteSystemRequest(route, authorization, HttpRequestMethod.POST, data, contextId, context);
            if (!string.IsNullOrWhiteSpace(response))
            {
                return JsonConvert.DeserializeObject<T>(response, jsonSerializerSettings);
            }
            return default(T);
        }
    }
}
