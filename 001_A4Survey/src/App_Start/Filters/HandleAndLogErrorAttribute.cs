/*
 * Exception filter that turns an unhandled controller exception into a JSON error for AJAX
 * requests, or into a redirect or error view for browser requests. Exceptions already handled, and
 * a null exception, are left alone. In the browser path, session, permission, not-found and
 * anti-forgery exceptions are answered without logging, as are application and request-validation
 * exceptions on non-GET requests. Everything else goes to Application Insights and the logger. In
 * the AJAX path every exception is marked handled, and only non-validation exceptions are logged.
 */
using Evsano.API.Exceptions;
using Evsano.API.Exceptions.SurveyEngine;
using Microsoft.ApplicationInsights;
using System;
using System.Net;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace A4Survey.App_Start.Filters
{
    public class HandleAndLogErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.ExceptionHandled || filterContext.Exception == null)
                return;

            if (filterContext.HttpContext.Request.IsAjaxRequest())
            {
                HandleAjaxRequest(filterContext);
            }
            else
            {
                HandleBrowserRequest(filterContext);
            }
        }

        private void HandleBrowserRequest(ExceptionContext filterContext)
        {
            ActionResult result = null;
            bool isSessionException = filterContext.Exception is InvalidClientIdException ||
                                      filterContext.Exception is UserUnauthorizedException;
            var newTelemetry = new TelemetryClient();

            // Branches are tried in order and the first match wins. An application or
            // request-validation exception raised by a GET falls through to the logging branch.
            if (isSessionException)
            {
                filterContext.ExceptionHandled = true;
                // Example: an InvalidClientIdException after a multimode session redirects to area
                // Home, controller MultiMode, action LogOff; otherwise the controller is Account.
                string controllerRedirect = LoginManager.LastSessionWasMultimode(filterContext.HttpContext.Request) ? "MultiMode" : "Account";
                result = CreateRedirectToRouteResult("Home", controllerRedirect, "LogOff");
            }
            else if (filterContext.Exception is PermissionDeniedException)
            {
                // Redirect to forbidden page.
                filterContext.ExceptionHandled = true;
                result = CreateRedirectToRouteResult("Home", "Home", "PermissionDenied");
            }
            else if (filterContext.Exception is ItemNotFoundException)
            {
                filterContext.ExceptionHandled = true;
                result = LoginManager.RedirectToHome(filterContext.Controller.ControllerContext);
            }
            else if (filterContext.Exception is System.Web.HttpRequestValidationException && filterContext.HttpContext.Request?.HttpMethod != "GET")
            {
                filterContext.ExceptionHandled = true;
                // TempData survives the redirect, so the message is available to the next request,
                // which RawUrl points back to the same path and query.
                filterContext.Controller.TempData["HandledException"] = Resources.ErrorMessages.HttpRequestValidationException;
                result = new RedirectResult(filterContext.HttpContext.Request.RawUrl);
            }
            else if (filterContext.Exception is ApplicationException && filterContext.HttpContext.Request?.HttpMethod != "GET")
            {
                filterContext.ExceptionHandled = true;
                filterContext.Controller.TempData["HandledException"] = filterContext.Exception.Message;
                // Result is set directly here instead of through result, which stays null, so the
                // final check leaves this assignment in place.
                filterContext.Result = new RedirectResult(filterContext.HttpContext.Request.RawUrl);
            }
            else if (filterContext.Exception is HttpAntiForgeryException)
            {
                filterContext.ExceptionHandled = true;
                result = LoginManager.RedirectToHome(filterContext.Controller.ControllerContext);
            }
            else
            {
                newTelemetry.TrackException(filterContext.Exception);

                // After logging, the base HandleErrorAttribute renders its error view only when
                // custom errors are enabled; otherwise the exception stays unhandled.
                Torrira.Diagnostic.Logger.Error(filterContext.Exception);

                // Avoid IIS Custom error page.
                base.OnException(filterContext);
            }

            // Skipped when no branch set result, so a Result already assigned by the application
            // branch or by the base handler is not overwritten with null.
            if (result != null)
            {
                filterContext.Result = result;
            }
        }

        private void HandleAjaxRequest(ExceptionContext filterContext)
        {
            bool isSessionException = filterContext.Exception is InvalidClientIdException ||
                                      filterContext.Exception is UserUnauthorizedException;

            // Validation exceptions pass their own message to the client and get success true. All
            // other exceptions are logged and replaced by a generic message.
            bool isValidationException = filterContext.Exception is ApplicationException ||
                                         filterContext.Exception is SurveyEngineException ||
                                         filterContext.Exception is HttpRequestValidationException;

            var newTelemetry = new TelemetryClient();

            string errMessage;
            if (isValidationException)
            {
                errMessage = filterContext.Exception.Message;
            }
            else
            {
                Torrira.Diagnostic.Logger.Error(filterContext.Exception);
                newTelemetry.TrackException(filterContext.Exception);
                errMessage = Resources.ErrorMessages.UnexpectedError;
            }

            // The status depends only on the exception type: 401 for session exceptions, 403 for
            // permission denied, and 400 for everything else, unexpected errors included. Example:
            // an InvalidClientIdException is logged and gets the generic message, success false
            // and 401.
            if (isSessionException)
            {
                filterContext.HttpContext.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
            }
            else if (filterContext.Exception is PermissionDeniedException)
            {
                filterContext.HttpContext.Response.StatusCode = (int)HttpStatusCode.Forbidden;
            }
            else
            {
                filterContext.HttpContext.Response.StatusCode = (int)HttpStatusCode.BadRequest;
            }

            // Keeps IIS from replacing the JSON body with its own error page for these status
            // codes.
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;

            filterContext.HttpContext.Response.ContentType = "application/json";

            filterContext.ExceptionHandled = true;
            // AllowGet is needed because JsonResult otherwise throws for GET requests. The data
            // field forwards the exception's Data dictionary.
            filterContext.Result = new JsonResult
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new
                {
                    success = isValidationException,
                    message = errMessage,
                    data = filterContext.Exception.Data
                }
            };
        }

        /// <summary>
        /// Builds a redirect from explicit area, controller and action route values.
        /// </summary>
        private ActionResult CreateRedirectToRouteResult(string area, string controller, string action)
        {
            return new RedirectToRouteResult(
                new RouteValueDictionary
                {
                    { "area", area },
                    { "controller", controller },
                    { "action", action }
                });
        }
    }
}
