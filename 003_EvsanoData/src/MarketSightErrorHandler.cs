/*
 * Turns a failed web call into an exception. When the WebException carries a response, the body is
 * read and logged, and protocol errors are passed to the base class's protocol handler. After
 * that, a WebAPIException holding the generic unexpected-error message and the body is thrown.
 * Without a response, an ApplicationException is thrown instead.
 */
using Evsano.API;
using Evsano.API.Exceptions;
using Evsano.API.Interfaces;
using Newtonsoft.Json;
using System;
using System.Net;

namespace Evsano.Data
{
    public class MarketSightErrorHandler : WebAPIErrorHandler
    {
        public MarketSightErrorHandler(IWebAPILogger logger, JsonSerializerSettings jsonSerializerSettings) : base(logger, jsonSerializerSettings)
        { }

        public override void HandleWebException(WebException ex, bool system = false, string route = "", string authorization = "")
        {
            string restErrorMessage = Resources.ErrorMessages.UnexpectedError;
            // The using block disposes the response once its content has been read, even when an
            // exception leaves the block.
            using (WebResponse response = ex.Response)
            {
                if (response != null)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    string responseContent = httpResponse.GetResponseContent();
                    logger.LogResponse(httpResponse, responseContent);
                    WebAPIException exception = new WebAPIException(restErrorMessage, ex, responseContent);

                    Torrira.Diagnostic.Logger.Error(exception);
                    // If HandleProtocolError returns without throwing, the WebAPIException below
                    // is still thrown.
                    if (ex.Status == WebExceptionStatus.ProtocolError && response != null)
                    {
                        HandleProtocolError(exception, httpResponse, system, route, authorization);
                    }
                    try
                    {
                        dynamic error = JsonConvert.DeserializeObject(responseContent, jsonSerializerSettings);
                        if (error != null)
                        {
                            if (error is string)
                                restErrorMessage = (string)error;
                            else if (error != null)
                                restErrorMessage = error.message;
                        }
                    }
                    catch { }

                    throw exception;
                }
            }
            // Reached only when the WebException has no response, as with a timeout or a failed
            // connection.
            throw new ApplicationException(restErrorMessage, ex);
        }
    }
}
