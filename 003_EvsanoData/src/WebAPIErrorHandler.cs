/*
 * Converts a failed HTTP call's WebException into an application exception. HandleWebException
 * logs the response through the injected logger and, for protocol errors, lets HandleProtocolError
 * throw a dedicated exception for the status codes it recognizes. For any other status, it tries
 * to pull a message out of the JSON body. Every path ends in a throw, so callers never see a
 * normal return.
 */
using Evsano.API.Interfaces;
using Newtonsoft.Json.Serialization;
using System;
using System.Net;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data
{
    public class WebAPIErrorHandler : IWebAPIErrorHandler
    {
        /// <summary>
        /// Receives the response and its body text for each failure that carries a response.
        /// </summary>
        protected readonly IWebAPILogger logger;
        /// <summary>
        /// Settings used when the error body is parsed as JSON.
        /// </summary>
        protected readonly Newtonsoft.Json.JsonSerializerSettings jsonSerializerSettings;

        public WebAPIErrorHandler(IWebAPILogger logger, Newtonsoft.Json.JsonSerializerSettings jsonSerializerSettings)
        {
            this.logger = logger;
            this.jsonSerializerSettings = jsonSerializerSettings;
        }

        /// <summary>
        /// Throws a specific exception for each listed status code and returns silently for any
        /// other, so HandleWebException goes on to read the body. For 503, 405 and timeouts it logs
        /// only when system is false, because the caller has already logged when system is true.
        /// </summary>
        protected void HandleProtocolError(Exception ex, System.Net.HttpWebResponse response, bool system, string route, string authorization)
        {
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                Torrira.Diagnostic.Logger.Error(
                    ex,
                    $"Unauthorized request: route={route}"
                );
                throw new API.Exceptions.UserUnauthorizedException(system);
            }
            if (response.StatusCode == System.Net.HttpStatusCode.Forbidden)
            {
                throw new API.Exceptions.PermissionDeniedException(ex);
            }
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                throw new API.Exceptions.ItemNotFoundException(ex);
            }
            if (response.StatusCode == System.Net.HttpStatusCode.Conflict)
            {
                throw new API.Exceptions.ItemAlreadyExistsException(ex);
            }
            if (response.StatusCode == System.Net.HttpStatusCode.PreconditionFailed)
            {
                throw new API.Exceptions.PasswordExpiredException("", "");
            }
            if (response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
            {
                var message = "HTTP Error 503 Service is unavailable.";
                if (system == false)
                {
                    Torrira.Diagnostic.Logger.Error(ex, message);
                }
                throw new Exception(message);
            }
            if (response.StatusCode == System.Net.HttpStatusCode.MethodNotAllowed)
            {
                var message = "HTTP Error 405.Method not allowed. Make sure WebDav is not installed on the Torrira.API server.";
                if (system == false)
                {
                    Torrira.Diagnostic.Logger.Error(ex, message);
                }
                throw new Exception(message);
            }
            if (response.StatusCode == System.Net.HttpStatusCode.RequestTimeout)
            {
                if (system == false)
                {
                    Torrira.Diagnostic.Logger.Error(ex);
                }
                // The timeout is rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }

        }
        public virtual void HandleWebException(System.Net.WebException ex, bool system = false, string route = "", string authorization = "")
        {
            var message = Resources.ErrorMessages.UnexpectedError;
            // Disposes the response once its body has been read and handled.
            using (var resp = ex.Response)
            {
                if (resp is not null)
                {
                    // Assumes the response is an HttpWebResponse; any other WebResponse type makes
                    // this cast throw InvalidCastException.
                    var res = (System.Net.HttpWebResponse)resp;
                    var responseText = res.GetResponseContent();
                    logger.LogResponse(res, responseText);
                    // Only protocol-error statuses go through the status-code mapping; other
                    // failures that still have a response go straight to body parsing.
                    if (ex.Status == System.Net.WebExceptionStatus.ProtocolError)
                    {
                        if (system == true)
                        {
                            Torrira.Diagnostic.Logger.Error(ex);
                        }
                        HandleProtocolError(ex, res, system, route, authorization);
                    }
                    //Try to deserialize the response as an Acuity error object.
                    try
                    {
                        // Parsed without a target type, so members are looked up dynamically. Any
                        // parse or lookup failure is swallowed by the empty catch below, leaving
                        // message at the generic text or at whatever was assigned before the
                        // failure.
                        dynamic? exRecord = Newtonsoft.Json.JsonConvert.DeserializeObject(responseText, jsonSerializerSettings);
                        if (exRecord != null)
                        {
                            if (exRecord is string) message = exRecord;
                            else if (exRecord is not null)
                            {
                                if (exRecord.ErrorCode != null)
                                {
                                    // ErrorCode is used as a resource key; a key with no resource
                                    // leaves message empty or null.
                                    message = Resources.ErrorMessages.ResourceManager.GetString(exRecord.ErrorCode.Value);
                                    // Formatting is attempted only when resource text was found
                                    // and Arguments has entries.
                                    if (!string.IsNullOrEmpty(message) && exRecord.Arguments != null && exRecord.Arguments.HasValues)
                                    {
                                        message = string.Format(message, exRecord.Arguments.ToArray().ToObject<List<string>>());
                                    }
                                }
                                else
                                {
                                    // Without an ErrorCode, ExceptionMessage is preferred and
                                    // Message is the fallback.
                                    message = exRecord.ExceptionMessage ?? exRecord.Message;
                                }
                            }
                        }
                    }
                    catch { }
                    // A 500 response is logged whatever the system flag, after the message has
                    // been resolved.
                    if (res.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                    {
                        Torrira.Diagnostic.Logger.Error(ex);
                    }
                }
                else
                {
                    // With no response, for example when the connection itself failed, only the
                    // original message is rethrown.
                    throw new System.Exception(ex.Message);
                }
            }
            // Reached for statuses HandleProtocolError did not map, or for non-protocol failures;
            // the resolved message is thrown with the original exception attached as inner.
            throw new System.ApplicationException(message, ex);
        }
    }
}
