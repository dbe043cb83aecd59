/*
 * Exception filter that turns exceptions leaving an action into HTTP error responses and logs
 * them. A license shortage gets 403, and validation or not-implemented exceptions get 400 with
 * their message. An HttpResponseException keeps its own response, and anything else becomes a 500
 * with the exception message. Application exceptions are logged as warnings and all others as
 * errors.
 */
using Evsano.API.Exceptions;
using Evsano.Framework.Security;
using Evsano.WebAPI.Controllers;
using Evsano.WebAPI.Filters;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Filters;
using Torrira.Diagnostic;
using APIFilters = System.Web.Http.Filters;

namespace Evsano.WebAPI.Filters
{
    public class UnhandledExceptionFilter : APIFilters.ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            if (context.Exception is OutOfLicenseException)
            {
                context.Response = context.Request.CreateErrorResponse(HttpStatusCode.Forbidden, "There is no available licenses");
            }

            // These checks are separate ifs, and the 500 below is set only when Response is still
            // null, so a code already chosen here is kept.
            if (context.Exception is NotImplementedException || context.Exception is ValidationException)
            {
                context.Response = context.Request.CreateErrorResponse(HttpStatusCode.BadRequest, context.Exception?.Message);
            }

            var httpResponseException = context.Exception as HttpResponseException;

            // A response thrown deliberately, for example by the validation handler or the role
            // filter, is returned exactly as built.
            if (httpResponseException != null)
            {
                context.Response = httpResponseException.Response;
            }
            else if (context.Response == null)
            {
                context.Response =
                    context.Request.CreateErrorResponse(HttpStatusCode.InternalServerError,
                        context.Exception?.Message);
            }

            try
            {
                // If the controller does not derive from BaseApiController, the cast throws. The
                // catch then logs the error under the anonymous-client message, even for an
                // ApplicationException.
                var identity = ((BaseApiController)context.ActionContext.ControllerContext.Controller).CurrentIdentity;
                if (context.Exception is ApplicationException)
                {
                    Logger.Warning($"Web API - Application Exception - Request return response error. Exception Message: {context.Exception.Message}");
                }
                else
                {
                    Logger.Error(context.Exception, $"Web API - Unhandled Error - Request return response error. InnerException: {(context.Exception.InnerException==null ? "":context.Exception.InnerException.Message)}");
                }
            }
            catch (Exception)
            {
                Logger.Error(context.Exception, $"Web API - Unhandled Error - Request from anonymous client return response error InnerException: {(context.Exception.InnerException == null ? "" : context.Exception.InnerException.Message)}");
            }
        }
    }

}
