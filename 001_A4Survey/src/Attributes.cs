using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.StateManagement;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.UI;
using System.Web.Util;
using Microsoft.ApplicationInsights.Extensibility;
using System;
using System.Reflection.Emit;
using Resources;

namespace A4Survey
{
    /// <summary>
    /// Will automatically execute the Get User API if not called for some defined period of time 
    /// </summary>
    public class CommandCenterKeepAliveAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Minimum gap between GetUser calls for the same client and user.
        /// </summary>
        private int cacheExpirationMinutes;

        /// <summary>
        /// Only when the controller has the CommandCenterUser session object,
        /// it will execute the GetUser API 
        /// </summary>
        /// <param name="cacheExpirationMinutes"></param>
        public CommandCenterKeepAliveAttribute(int cacheExpirationMinutes)
        {
            this.cacheExpirationMinutes = cacheExpirationMinutes;
        }

        /// <summary>
        /// Executes first and uses a cache object with user ID and client ID for faster retrieval
        /// </summary>
        /// <param name="filterContext"></param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            StateManagement.Session session = (filterContext.Controller.GetContext())?.Session;

            if (session != null && session.CommandCenterUser != null)
            {
                // The key pairs client and user, so each user in each client is refreshed
                // independently.
                string cacheKey = string.Format("CommandCenterKeepAlive_{0}_{1}", session.ClientId, session.CommandCenterUser.Id);
                var lastCheck = ApplicationCache.GetValue<DateTime?>(cacheKey);
                if (lastCheck == null || lastCheck.Value.AddMinutes(cacheExpirationMinutes) < DateTime.UtcNow)
                {
                    try
                    {
                        // execute GetUser if the cache has no record or if the last execution was [cacheExpirationMinutes] minutes prior
                        Evsano.Data.MultiModeContext.Current.User.GetUser(session.CommandCenterUser.Id);
                    }
                    catch (Exception exc)
                    {
                        Torrira.Diagnostic.Logger.Error(exc);
                    }
                    finally
                    {
                        // always tell the cache the last time GetUser was executed
                        ApplicationCache.SetValue(cacheKey, DateTime.UtcNow);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Apply this attribute on an action method to skip the 
    /// ValidateJsonXssAttribute filter.
    /// </summary>
    public class SkipValidateJsonXssAttribute : Attribute
    {
    }

    /// <summary>
    /// Validates posted Json to prevent cross script scripting attacks
    /// </summary>
    public class ValidateJsonXssAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Validates json against XSS attacks, with the exception of Translate.UpdateMessages which uses its own Validator class to selectively allow Html tags
        /// </summary>
        /// <param name="filterContext"></param>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Check if the action has the skip attribute.
            if (filterContext.ActionDescriptor.GetCustomAttributes(typeof(SkipValidateJsonXssAttribute), false).Any())
            {
                return;
            }

            var request = filterContext.HttpContext?.Request;
            // Only JSON bodies with a positive length and no form fields are checked; ContentType
            // is assumed non-null here.
            if (request != null && request.ContentType.StartsWith("application/json", StringComparison.InvariantCultureIgnoreCase)
                && request.ContentLength > 0 && request.Form.Count == 0)
            {
                //reset just in case

                if (request.InputStream.Position > 0)
                    request.InputStream.Position = 0;

                using (var reader = new StreamReader(request.InputStream))
                {
                    var requestBody = reader.ReadToEnd();

                    int index;
                    bool isValid;

                    if (filterContext.ActionDescriptor.ActionName == "UpdateMessages" && filterContext.ActionDescriptor.ControllerDescriptor.ControllerName == "Translate")
                    {
                        //Checking if message deserves to have HTML tags, else _only_ check the <form> tags
                        var messageDictionary = (filterContext.ActionParameters["errorMessages"]) as IDictionary<string, object>;
                        isValid = true;

                        //This class will determine whether the message code number (key) can have HTML tags or not.  
                        foreach (var x in messageDictionary.ToList())
                        {
                            //If html is allowed for the code type, sanitize it.  else just do the XSS check
                            if (!Evsano.Utilities.Validator.CheckAllowOrDenyHtmlForMessage((Evsano.API.Enums.MessageCodeType)int.Parse(x.Key)))
                                isValid &= RequestValidator.Current.InvokeIsValidRequestString(HttpContext.Current, x.Value.ToString(), RequestValidationSource.Form, "postedJson", out index);
                            else
                            {
                                //Html is allowed so check and sanitize.  
                                messageDictionary[x.Key] = Evsano.Utilities.Html.SanitizeHtmlFromTags((x.Value.ToString()));
                            }
                        }
                    }
                    else
                        isValid = RequestValidator.Current.InvokeIsValidRequestString(HttpContext.Current, requestBody, RequestValidationSource.Form, "postedJson", out index);

                    if (!isValid)
                    {
                        // Any failed check rejects the whole request with the localized validation
                        // message.
                        throw new System.Web.HttpRequestValidationException(ErrorMessages.HttpRequestValidationException);
                    }
                }
            }
        }
    }
}
