/*
 * Holds the request pipeline shared by the concrete proxies. Each public Execute method picks an
 * HTTP verb and body format and builds the request through the abstract CreateAPIRequest. It then
 * writes the body, logs the request and reply, and deserializes the reply text with
 * Newtonsoft.Json. GET replies are cached in the state store by route. A WebException goes to the
 * error handler, and if that returns, the method yields an empty string, null or a default value.
 * The logger and error handler are never set here, so a derived constructor must assign them
 * before any request runs.
 */
namespace Evsano.Data
{
    using Evsano.API.DTO;
    using Evsano.API.Interfaces;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using Torrira.StateManagement;

    public abstract class WebAPIProxy : IWebAPIProxy
    {
        /// <summary>
        /// Per-route cache of GET reply text, read and written by ExecuteGetRequest.
        /// </summary>
        protected readonly IStateProvider state;
        protected readonly IContextInfoProvider contextInfo;
        /// <summary>
        /// Per-session values that subclasses read while building requests, such as context and
        /// language in CommandCenterProxy.
        /// </summary>
        protected readonly IStateProvider session;
        protected IWebAPILogger logger;
        protected IWebAPIErrorHandler errorHandler;
        protected JsonSerializerSettings jsonSerializerSettings;

        public abstract HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string authorization, string contentType, bool longRequest = false);

        protected WebAPIProxy(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider)
        {
            state = stateProvider;
            contextInfo = contextInfoProvider;
            session = sessionProvider;

            jsonSerializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Include,
                Culture = CultureInfo.InvariantCulture
            };
        }

        /// <summary>
        /// Supplies the JSON content type. Calls passing url, method, authorization and a bool bind
        /// here rather than to the five-argument abstract overload.
        /// </summary>
        protected virtual HttpWebRequest CreateAPIRequest(string url, HttpRequestMethod method, string authorization, bool longRequest = false)
        {
            return CreateAPIRequest(url, method, authorization, "application/json; charset=utf-8", longRequest);
        }

        /// <summary>
        /// Runs build, write body, log, send, log, in that order; null data sends no body. Returns
        /// the reply text, or an empty string when a WebException was handled.
        /// </summary>
        protected string ExecuteRequest(string route, string authorization, HttpRequestMethod method, object data = null, bool longRequest = false)
        {
            string responseContent = string.Empty;
            try
            {
                HttpWebRequest request = CreateAPIRequest(route, method, authorization, longRequest);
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
                errorHandler.HandleWebException(e);
            }
            return responseContent;
        }

        /// <summary>
        /// MultipartFormFile values become file parts read from disk, named by FileName or else by
        /// the key. Any other value becomes a text part from its ToString, and a null value throws
        /// NullReferenceException.
        /// </summary>
        protected TResult ExecuteMultiFormDataRequest<TResult>(HttpRequestMethod method, string route, string authorization, IDictionary<string, object> data)
        {
            TResult result = default(TResult);
            try
            {
                // Disposing the multipart content also disposes its parts, which closes the file
                // streams opened below.
                using (MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent())
                {
                    if (data != null)
                    {
                        foreach (var elem in data)
                        {
                            if (elem.Value is MultipartFormFile fileFormData)
                            {
                                var fileName = fileFormData.FileName ?? elem.Key;
                                multipartFormDataContent.Add(new StreamContent(new FileStream(fileFormData.FilePath, FileMode.Open, FileAccess.Read)), elem.Key, fileName);
                            }
                            else
                            {
                                var stringContent = new StringContent(elem.Value.ToString(), Encoding.ASCII);
                                // Clearing the header leaves each text part with only its
                                // Content-Disposition.
                                stringContent.Headers.ContentType = null;
                                multipartFormDataContent.Add(stringContent, elem.Key);
                            }
                        }
                    }

                    // The multipart content type carries the generated boundary, so it is read
                    // from the content object. These requests are always created as long ones.
                    HttpWebRequest request = CreateAPIRequest(route, method, authorization, multipartFormDataContent.Headers.ContentType.ToString(), true);
                    // With buffering off and chunked encoding, the body streams straight to the
                    // connection without a precomputed Content-Length.
                    request.AllowWriteStreamBuffering = false;
                    request.SendChunked = true;

                    using (Stream stream = request.GetRequestStream())
                    {
                        // Blocks until the copy completes, so the request stream is fully written
                        // and closed before GetResponse.
                        multipartFormDataContent.CopyToAsync(stream).Wait();
                    }

                    // Logs headers only; the streamed body is not captured.
                    logger.LogRequest(request);

                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string responseAsString = response.GetResponseContent();
                    logger.LogResponse(response, responseAsString);

                    if (!string.IsNullOrWhiteSpace(responseAsString))
                    {
                        result = JsonConvert.DeserializeObject<TResult>(responseAsString, jsonSerializerSettings);
                    }
                }
            }
            catch (WebException e)
            {
                this.errorHandler.HandleWebException(e);
            }

            return result;
        }

        protected byte[] GetEncodedFormData(IDictionary<string, object> postParameters)
        {
            // Joins pairs as key=value with '&', using each value's ToString: {a: 1, b: "x"} gives
            // "a=1&b=x". An empty dictionary makes Aggregate throw InvalidOperationException.
            string formData = postParameters.Select(x => string.Format("{0}={1}", x.Key, x.Value)).Aggregate((x, y) => x + "&" + y);
            return Encoding.ASCII.GetBytes(formData);
        }

        protected void AddRequestContent(HttpWebRequest request, byte[] data)
        {
            // Content-Length has to be set before GetRequestStream, since the headers are fixed
            // once the stream is opened.
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Close();
            }
        }

        protected void AddRequestContent(HttpWebRequest request, string data)
        {
            // A blank string writes nothing and leaves Content-Length as CreateAPIRequest set it.
            if (string.IsNullOrWhiteSpace(data))
                return;

            // StreamWriter's default encoding is UTF-8 without a byte-order mark, so this count
            // matches the bytes written; "é" counts as 2.
            request.ContentLength = Encoding.UTF8.GetByteCount(data);
            using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(data);
                streamWriter.Close();
            }
        }

        #region IWebAPIProxy Members

        /// <summary>
        /// Sends no Authorization header but shares the route cache with authorized calls.
        /// </summary>
        public string ExecuteGetRequest(string route)
        {
            return this.ExecuteGetRequest(route, null);
        }

        public string ExecuteGetRequest(string route, string authorization, bool longRequest = false)
        {
            // The cache key is the route only, so later calls with another authorization get the
            // first stored reply. An empty string stored after a handled failure is not null and
            // is never refetched.
            string response = state.GetValue<string>(route);
            if (response == null)
            {
                response = this.ExecuteRequest(route, authorization, HttpRequestMethod.GET, null, longRequest);
                state.SetValue(route, response);
            }
            return response;
        }

        public TResult ExecuteGetRequest<TResult>(string route, string authorization, bool longRequest = false)
        {
            TResult result = default(TResult);

            string response = this.ExecuteGetRequest(route, authorization, longRequest);
            // An empty reply yields default(TResult) without calling the deserializer.
            if (!string.IsNullOrEmpty(response))
            {
                result = JsonConvert.DeserializeObject<TResult>(response, jsonSerializerSettings);
            }

            return result;
        }

        /// <summary>
        /// Returns the live response stream, uncached and unread; the caller owns it and must
        /// dispose it to release the response. Returns null when a WebException was handled.
        /// </summary>
        public Stream ExecuteGetRequestStream(string route, string authorization)
        {
            try
            {
                HttpWebRequest request = CreateAPIRequest(route, HttpRequestMethod.GET, authorization, "application/octet-stream", longRequest: false);
                logger.LogRequest(request);

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                logger.LogResponse(response);
                return response.GetResponseStream();
            }
            catch (WebException e)
            {
                errorHandler.HandleWebException(e);
            }
            return null;
        }

        public void ExecutePostRequest(string route, string authorization, object data = null, bool longRequest = false)
        {
            this.ExecuteRequest(route, authorization, HttpRequestMethod.POST, data, longRequest);
        }

        public TData ExecutePostRequest<TData>(string route, string authorization, TData data, bool longRequest = false)
        {
            string response = this.ExecuteRequest(route, authorization, HttpRequestMethod.POST, data, longRequest);
            if (!string.IsNullOrWhiteSpace(response))
            {
                return JsonConvert.DeserializeObject<TData>(response, jsonSerializerSettings);
            }

            return default(TData);
        }

        public TResult ExecutePostRequest<TData, TResult>(string route, string authorization, TData data)
        {
            string response = this.ExecuteRequest(route, authorization, HttpRequestMethod.POST, data);
            if (!string.IsNullOrWhiteSpace(response))
            {
                return JsonConvert.DeserializeObject<TResult>(response, jsonSerializerSettings);
            }

            return default(TResult);
        }

        public TResult ExecuteFormDataPostRequest<TResult>(string route, string authorization, IDictionary<string, object> data)
        {
            try
            {
                // This call resolves to the abstract overload, with the base declaration's default
                // longRequest of false.
                HttpWebRequest request = CreateAPIRequest(route, HttpRequestMethod.POST, authorization, "application/x-www-form-urlencoded");
                // With null data, no body is written.
                if (data != null)
                {
                    this.AddRequestContent(request, this.GetEncodedFormData(data));
                }
                // Logs the dictionary as JSON, not the encoded form text actually sent; null data
                // logs as "null".
                logger.LogRequest(request, JsonConvert.SerializeObject(data, jsonSerializerSettings));

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                string responseAsString = response.GetResponseContent();
                logger.LogResponse(response, responseAsString);

                if (!string.IsNullOrWhiteSpace(responseAsString))
                {
                    return JsonConvert.DeserializeObject<TResult>(responseAsString, jsonSerializerSettings);
                }
            }
            catch (WebException e)
            {
                errorHandler.HandleWebException(e);
            }

            return default(TResult);
        }

        public TResult ExecuteMultiFormDataPostRequest<TResult>(string route, string authorization, IDictionary<string, object> data)
        {
            return this.ExecuteMultiFormDataRequest<TResult>(HttpRequestMethod.POST, route, authorization, data);
        }

        public TResult ExecuteMultiFormDataPutRequest<TResult>(string route, string authorization, IDictionary<string, object> data)
        {
            return this.ExecuteMultiFormDataRequest<TResult>(HttpRequestMethod.PUT, route, authorization, data);
        }

        public TResult ExecuteMultiFormDataPatchRequest<TResult>(string route, string authorization, IDictionary<string, object> data)
        {
            return this.ExecuteMultiFormDataRequest<TResult>(HttpRequestMethod.PATCH, route, authorization, data);
        }

        public void ExecutePutRequest(string route, string authorization, object data = null)
        {
            this.ExecuteRequest(route, authorization, HttpRequestMethod.PUT, data);
        }

        public TResult ExecutePutRequest<TData, TResult>(string route, string authorization, TData data, bool longRequest = false)
        {
            string response = this.ExecuteRequest(route, authorization, HttpRequestMethod.PUT, data, longRequest);
            if (!string.IsNullOrWhiteSpace(response))
            {
                return JsonConvert.DeserializeObject<TResult>(response, jsonSerializerSettings);
            }
            return default(TResult);
        }

        public void ExecutePatchRequest(string route, string authorization, object data = null)
        {
            this.ExecuteRequest(route, authorization, HttpRequestMethod.PATCH, data);
        }

        /// <summary>
        /// A DELETE may carry a JSON body, written the same way as for POST.
        /// </summary>
        public void ExecuteDeleteRequest(string route, string authorization, object data = null)
        {
            this.ExecuteRequest(route, authorization, HttpRequestMethod.DELETE, data);
        }

        public TResult ExecuteDeleteRequest<TResult>(string route, string authorization)
        {
            string response = this.ExecuteRequest(route, authorization, HttpRequestMethod.DELETE);
            if (!string.IsNullOrWhiteSpace(response))
            {
                return JsonConvert.DeserializeObject<TResult>(response, jsonSerializerSettings);
            }
            return default(TResult);
        }
        #endregion
    }
}
