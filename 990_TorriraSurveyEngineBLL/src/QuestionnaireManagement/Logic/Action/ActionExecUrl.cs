/*
 * Sends one HTTP request built from the action's properties and stores the outcome in respondent
 * variables. Execute builds the request with recalls resolved in the URL, optional Basic or
 * API-key authentication, the verb and the timeout. It then applies custom headers and writes an
 * optional body. Finally it either fires the request without waiting, or waits and stores status,
 * body and elapsed time in the configured variables. Every recall evaluation gets the callback
 * from GetRecallModeCallback, so secured temporary variables are recalled in Remove mode. Failures
 * are logged and never rethrown.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Security;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    /// <summary>
    /// Represents a question action used to query an API by its URL address.
    /// </summary>
    public class ActionExecUrl : QuestionAnswerModifierAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionExecUrl"/> class.
        /// </summary>
        /// <param name="action">The underlying action container.</param>
        public ActionExecUrl(IQuestionAction action) : base(action, typeof(ExecUrlProperties))
        {
            // enable communication with https protocols, as chosen by the operating system
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
        }

        /// <summary>
        /// Executes the specified action from source.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        public override void Execute(ActionExecutionSource source)
        {
            // The steps run in this order because HttpWebRequest rejects header and property
            // changes once AddRequestContent has opened the request stream, and the body must be
            // written before HandleResponse sends the request.
            try
            {
                //Create the webRequest object
                var webRequest = this.CreateHttpWebRequest(source);

                // Add custom header
                this.AddCustomHeaders(webRequest, source);

                // Add payload if any
                this.AddRequestContent(webRequest, source);

                // Handle response
                this.HandleResponse(webRequest, source);
            }
            catch (Exception e)
            {
                // A bad header line, a malformed URL or an unparsable date header ends up here: it
                // is logged, no exception reaches the caller, and no response variables are set.
                Diagnostic.Logger.Error(e);
            }
        }

        /// <summary>
        /// Get the QuestionActionType.
        /// </summary>
        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.ExecUrl;
        }

        /// <summary>
        /// Creates the web request.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        /// <returns></returns>
        private HttpWebRequest CreateHttpWebRequest(ActionExecutionSource source)
        {
            // Recalls in the URL are replaced with the respondent's values before any request
            // object exists.
            var targetUrl = this.TryGetProperty(ExecUrlProperties.TargetUrl, source.RecallEvaluator, GetRecallModeCallback(source));

            // A missing or unknown method leaves the enum's default value, and any value other
            // than Basic or ApiKey takes the plain branch below.
            Enum.TryParse(this.GetProperty(ExecUrlProperties.AuthenticationMethod), out AuthenticationMethod authMethod);

            HttpWebRequest webRequest = null;

            switch (authMethod)
            {
                case AuthenticationMethod.Basic:
                    webRequest = CreateWebRequestWithBasicAuthentication(targetUrl, source);
                    break;

                case AuthenticationMethod.ApiKey:
                    webRequest = CreateWebRequestWithApiKeyAuthentication(targetUrl, source);
                    break;

                default:
                    webRequest = (HttpWebRequest)WebRequest.Create(targetUrl);
                    break;
            }

            // Setting up the request
            // Setting up the http method
            Enum.TryParse(this.GetProperty(ExecUrlProperties.Verb), out HttpRequestMethod requestMethod);
            // The HTTP method sent is the enum member's name as text.
            webRequest.Method = requestMethod.ToString();

            // Setting up the timeout (configured in seconds)
            int.TryParse(this.GetProperty(ExecUrlProperties.RequestTimeout), out int timeInSeconds);
            // The property is in seconds and Timeout takes milliseconds, so 30 becomes 30000; a
            // value that does not parse leaves timeInSeconds at 0.
            webRequest.Timeout = timeInSeconds * 1000;
            return webRequest;
        }

        /// <summary>
        /// Gets the recall mode callback.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private Func<string, RecallMode, RecallMode> GetRecallModeCallback(ActionExecutionSource source)
        {
            // The delegate captures source, so the recall evaluator can ask for a recall mode per
            // variable name within this respondent's project.
            return (variableName, recallMode) =>
            {
                return GetRecallMode(source, variableName, recallMode);
            };
        }

        /// <summary>
        /// Gets the recall mode.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="recallMode">The recall mode.</param>
        /// <returns></returns>
        private RecallMode GetRecallMode(ActionExecutionSource source, string variableName, RecallMode recallMode)
        {
            // A name that matches no variable yields null, and the requested mode is returned
            // unchanged.
            IVariable variable = source.Project.GetQuestionnaireDataProvider().GetVariable(variableName);
            if (variable != null && variable.IsSecuredTemporaryVariable)
            {
                // Secured temporary variables are forced to Remove whatever mode the evaluator
                // asked for.
                recallMode = RecallMode.Remove;
            }
            return recallMode;
        }

        /// <summary>
        /// Creates the web request with basic authentication.
        /// </summary>
        /// <param name="targetUrl">The target URL.</param>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private HttpWebRequest CreateWebRequestWithBasicAuthentication(string targetUrl, ActionExecutionSource source)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(targetUrl);

            // Get the autorization header to be added in the request
            string userLogin = this.GetProperty(ExecUrlProperties.Username, source.RecallEvaluator, GetRecallModeCallback(source));
            string userPassword = this.GetProperty(ExecUrlProperties.Password, source.RecallEvaluator, GetRecallModeCallback(source));

            // User and password are joined with a colon and Base64-encoded from ASCII bytes, so
            // "a" and "b" give "YTpi".
            var headerValue = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(userLogin + ":" + userPassword));
            webRequest.Headers.Add("Authorization", "Basic " + headerValue);
            return webRequest;
        }

        /// <summary>
        /// Creates the web request with API key authentication.
        /// </summary>
        /// <param name="targetUrl">The target URL.</param>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        private HttpWebRequest CreateWebRequestWithApiKeyAuthentication(string targetUrl, ActionExecutionSource source)
        {
            // Get information about where to add the key and its value
            string apiKeyName = this.GetProperty(ExecUrlProperties.ApiKeyName, source.RecallEvaluator, GetRecallModeCallback(source));
            string apiKeyValue = this.GetProperty(ExecUrlProperties.ApiKeyValue, source.RecallEvaluator, GetRecallModeCallback(source));
            // The location is read without recall evaluation, unlike the key name and value.
            Enum.TryParse(this.GetProperty(ExecUrlProperties.ApiKeyLocation), out ApiKeyLocation apiLocation);

            var endpoint = targetUrl;
            if (apiLocation == ApiKeyLocation.QueryParams)
            {
                string separator = string.Empty;
                if (!targetUrl.Contains("?"))
                {
                    separator = "?";
                }
                else
                {
                    separator = "&";
                }
                endpoint = targetUrl + separator + apiKeyName + "=" + apiKeyValue;
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(endpoint);
            // With Header the key travels in a header named apiKeyName; any other location adds
            // the key nowhere.
            if (apiLocation == ApiKeyLocation.Header)
            {
                webRequest.Headers.Add(apiKeyName, apiKeyValue);
            }

            return webRequest;
        }

        /// <summary>
        /// Adds the custom headers.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="source">The source.</param>
        private void AddCustomHeaders(HttpWebRequest request, ActionExecutionSource source)
        {
            // HttpWebRequest does not accept these names through Headers.Add, so they are routed
            // to their dedicated properties below.
            var restrictedHeaders = new List<string>() { "Accept", "Connection", "Content-Length", "Content-Type", "Expect", "Date", "Host", "If-Modified-Since", "Range", "Referer", "Transfer-Encoding", "User-Agent" };

            string customHeaderValue = this.GetProperty(ExecUrlProperties.CustomHeaders);
            if (!string.IsNullOrWhiteSpace(customHeaderValue))
            {
                // Each line holds one header; any line ending is accepted and blank lines are
                // dropped.
                var headersRaw = customHeaderValue.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Parsing and adding each key
                foreach (string headerRaw in headersRaw)
                {
                    // The split is at the first "=", so "X-Trace=a=b" gives key "X-Trace" and
                    // value "a=b".
                    int keyEnd = headerRaw.IndexOf("=", StringComparison.OrdinalIgnoreCase);

                    string headerKey = headerRaw.Substring(0, keyEnd);
                    int remainingDataLength = headerRaw.Length - headerKey.Length - 1;
                    string headerValue = headerRaw.Substring(keyEnd + 1, remainingDataLength);

                    // Recalls are resolved in both the name and the value, so a header name can
                    // come from an answer.
                    string newHeaderKey = source.RecallEvaluator.TransformRecalls(headerKey, default(RecallMode), GetRecallModeCallback(source));
                    string newHeaderValue = source.RecallEvaluator.TransformRecalls(headerValue, default(RecallMode), GetRecallModeCallback(source));

                    bool addToRestricted = false;
                    foreach (var restrictedHeader in restrictedHeaders)
                    {
                        // The match ignores case, but the switch uses the canonical name, so
                        // "content-type" still reaches the Content-Type case.
                        if (newHeaderKey.Equals(restrictedHeader, StringComparison.OrdinalIgnoreCase))
                        {
                            string exceptionMessage = string.Format("The custom header {0} is not in DateTime format", newHeaderKey);
                            switch (restrictedHeader)
                            {
                                case "Accept":
                                    request.Accept = newHeaderValue;
                                    break;

                                case "Connection":
                                    request.Connection = newHeaderValue;
                                    break;

                                case "Content-Length":
                                    // Convert.ToInt64 throws on text that is not a number; when a
                                    // body is sent, AddRequestContent later replaces this value.
                                    request.ContentLength = Convert.ToInt64(newHeaderValue);
                                    break;

                                case "Content-Type":
                                    request.ContentType = newHeaderValue;
                                    break;

                                case "Expect":
                                    request.Expect = newHeaderValue;
                                    break;

                                case "Date":
                                    if (DateTime.TryParse(newHeaderValue, out DateTime dateValue))
                                    {
                                        request.Date = dateValue;
                                    }
                                    else
                                    {
                                        // The FormatException propagates to Execute, so the
                                        // request is never sent.
                                        throw new FormatException(exceptionMessage);
                                    }

                                    break;

                                case "Host":
                                    request.Host = newHeaderValue;
                                    break;

                                case "If-Modified-Since":
                                    if (DateTime.TryParse(newHeaderValue, out DateTime ifModifiedSinceValue))
                                    {
                                        request.IfModifiedSince = ifModifiedSinceValue;
                                    }
                                    else
                                    {
                                        throw new FormatException(exceptionMessage);
                                    }

                                    break;

                                case "Range":
                                    // AddRange with a positive number requests from that byte
                                    // offset to the end, and with a negative number the last
                                    // bytes.
                                    request.AddRange(Convert.ToInt32(newHeaderValue));
                                    break;

                                case "Referer":
                                    request.Referer = newHeaderValue;
                                    break;

                                case "Transfer-Encoding":
                                    request.TransferEncoding = newHeaderValue;
                                    break;

                                case "User-Agent":
                                    request.UserAgent = newHeaderValue;
                                    break;
                            }

                            // Mark this custom header as added to prevent it being added again below
                            addToRestricted = true;
                            // Once a name has matched, the remaining restricted names are not
                            // checked.
                            break;
                        }
                    }

                    // Other names go to the header collection; repeating a name adds a second
                    // value to the same header.
                    if (!addToRestricted)
                    {
                        // Custom header are not restricted
                        request.Headers.Add(newHeaderKey, newHeaderValue);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the custom payload.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="source">The source.</param>
        private void AddRequestContent(HttpWebRequest request, ActionExecutionSource source)
        {
            // Recalls in the body are resolved the same way as in the URL.
            string requestContent = this.TryGetProperty(ExecUrlProperties.Command, source.RecallEvaluator, GetRecallModeCallback(source));
            // A whitespace-only body is not sent; the length counts UTF-8 bytes ("é" counts 2),
            // matching StreamWriter's default encoding, and it must be set before the stream is
            // opened.
            if (!string.IsNullOrWhiteSpace(requestContent))
            {
                // Set the request data only if there is any content
                request.ContentLength = Encoding.UTF8.GetByteCount(requestContent);
                // Disposing the writer closes the request stream, which has to happen before the
                // response is requested.
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(requestContent);
                }
            }
        }

        /// <summary>
        /// Handles the response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="source">The source.</param>
        private void HandleResponse(HttpWebRequest request, ActionExecutionSource source)
        {
            Stopwatch timer = new Stopwatch();
            try
            {
                Enum.TryParse(this.GetProperty(ExecUrlProperties.RequestMode), out RequestMode requestMode);
                // The asynchronous mode does not await the task, so no response variables are set
                // and the timer is never started.
                if (requestMode == RequestMode.Asynchronous)
                {
                    //Send and forget
#pragma warning disable 4014
                    request.GetResponseAsync();
#pragma warning restore 4014
                }
                else
                {
                    // The timer covers only the wait for the response, not the reading of the
                    // body.
                    timer.Start();
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    timer.Stop();

                    using (Stream responseStream = response.GetResponseStream())
                    using (StreamReader readStream = new StreamReader(responseStream))
                    {
                        string responseContent = readStream.ReadToEnd();
                        SetResponseVariables(source, response.StatusCode, responseContent, timer.ElapsedMilliseconds);
                    }
                }
            }
            catch (WebException ex)
            {
                timer.Stop();
                // GetLeftPart(Path) drops the query string, so an API key placed in the query is
                // not written to the log.
                var log = string.Format("Error when calling '{0}': {1}", request.RequestUri.GetLeftPart(UriPartial.Path), ex.Message);

                // HTTP error statuses such as 404 or 500 arrive here with a response; timeouts and
                // connection failures have none, and no variables are set.
                if (ex.Response != null)
                {
                    using (Stream exceptionStream = ex.Response.GetResponseStream())
                    using (StreamReader readStream = new StreamReader(exceptionStream))
                    {
                        string responseContent = readStream.ReadToEnd();
                        log += ", " + responseContent;

                        HttpStatusCode statusCode = ((HttpWebResponse)ex.Response).StatusCode;
                        // Error responses still fill the variables, so the questionnaire can read
                        // the failure status and body.
                        SetResponseVariables(source, statusCode, responseContent, timer.ElapsedMilliseconds);
                    }
                }

                Diagnostic.Logger.Error(ex, log);
            }
            catch (Exception e)
            {
                // Other failures, such as an IOException while reading a body, are only logged.
                Diagnostic.Logger.Error(e);
            }
        }

        /// <summary>
        /// Sets the response variables.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="responseContent">Content of the response.</param>
        /// <param name="durationMilliseconds">The duration milliseconds.</param>
        private void SetResponseVariables(ActionExecutionSource source, HttpStatusCode statusCode, string responseContent, long durationMilliseconds)
        {
            // Each of the three target variables is optional; an id that is missing or does not
            // parse skips that variable.
            if (int.TryParse(this.TryGetProperty(ExecUrlProperties.RequestStatusCodeVariableId), out int statusCodeVariableId))
            {
                // The status is stored as the enum name, such as "OK" or "NotFound", not as 200 or
                // 404.
                SetVariable(source, statusCodeVariableId, statusCode.ToString());
            }

            if (int.TryParse(this.TryGetProperty(ExecUrlProperties.RequestResponseVariableId), out int responseContentVariableId))
            {
                SetVariable(source, responseContentVariableId, responseContent);
            }

            if (int.TryParse(this.TryGetProperty(ExecUrlProperties.RequestDurationVariableId), out int durationVariableId))
            {
                // Elapsed time is stored as whole milliseconds, e.g. "250".
                SetVariable(source, durationVariableId, durationMilliseconds.ToString());
            }
        }
    }
}
