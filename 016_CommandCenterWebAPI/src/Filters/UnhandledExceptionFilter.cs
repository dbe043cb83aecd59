/*
 * Exception filter that turns an exception thrown by an action into an HTTP error response and
 * then logs it. Directory server errors are mapped through their numeric error id to a status code
 * and description. Localizable exceptions become 400 with an error code and arguments.
 * Not-implemented, validation and application exceptions become 400, and every other exception
 * becomes 500. After the response is set, the error is logged with the caller's user id and
 * context, or with an anonymous message when the identity cannot be read.
 */
using DirectoryServer;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Filters;
using Torrira.Business.Exceptions;
using Torrira.Common;
using Torrira.Common.Logging;
using Torrira.Errors.DirectoryServer;

namespace CommandCenter.WebAPI.Filters
{
    public class UnhandledExceptionFilter : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            if (context.Exception is DirectoryServerException)
            {
                context.Response = HandleDirectoryServerException(context.Request, (DirectoryServerException)context.Exception);
            }
            else if (context.Exception is LocalizableException)
            {
                context.Response = HandleLocalizableException(context.Request, (LocalizableException)context.Exception);
            }
            else if (context.Exception is NotImplementedException || context.Exception is ValidationException || context.Exception is ApplicationException)
            {
                context.Response = context.Request.CreateErrorResponse(
                    HttpStatusCode.BadRequest,
                    context.Exception
                );
            }
            else
            {
                context.Response = context.Request.CreateErrorResponse(
                    HttpStatusCode.InternalServerError,
                    context.Exception
                );
            }

            try
            {
                // This cast assumes the controller derives from BaseApiController. If it does not,
                // or if CurrentIdentity is null, the exception thrown is caught below and the
                // anonymous message is logged instead, so the chosen response is kept either way.
                var identity = ((Controllers.BaseApiController)context.ActionContext.ControllerContext.Controller).CurrentIdentity;

                VxLogger.Instance.LogError(string.Format(
                    "Web API - Unhandled Error - Request return response error. User: {0}, Context: {1}, Request: {2}",
                    identity.DSUserId,
                    identity.Context,
                    context.Request.Method + " " + context.Request.RequestUri),
                    context.Exception);
            }
            catch (Exception)
            {
                VxLogger.Instance.LogError(string.Format(
                    "Web API - Unhandled Error - Request from anonymous client return response error"),
                    context.Exception);
            }
        }

        private HttpResponseMessage HandleDirectoryServerException(HttpRequestMessage request, DirectoryServerException ex)
        {
            // The error id is derived from the exception message, and that one id drives both the
            // HTTP status code and the description text sent back.
            uint errorId = DirSrvCDLL.GetErrorId(ex.Message);

            return request.CreateErrorResponse(
                APIHelper.GetStatusCodeForDirectoryServerError(errorId),
                DirSrvCDLL.GetErrorDescription(errorId),
                ex
            );
        }

        private HttpResponseMessage HandleLocalizableException(HttpRequestMessage request, LocalizableException ex)
        {
            // The body carries only ErrorCode and Arguments rather than a message text, under
            // those two fixed keys.
            HttpError err = new HttpError();
            err.Add("ErrorCode", ex.ErrorCode);
            err.Add("Arguments", (object[])ex.Arguments);

            return request.CreateErrorResponse(
                HttpStatusCode.BadRequest,
                err
            );
        }
    }
}
