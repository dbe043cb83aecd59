/*
 * Receives SendGrid event posts and hands the body to the shared notification service. JSON bodies
 * are passed as raw text and form posts as their field collection. Any other content type raises
 * SendGridRequestException, which the general catch logs as a warning. Every outcome, including
 * failures, returns 200 OK.
 */
using Evsano.API;
using Evsano.Data;
using Evsano.Data.Facades.Project;
using Evsano.Data.Facades.Webhook;
using Evsano.Framework;
using A4Survey.Results;
using System;
using System.IO;
using System.Net;
using System.Web.Mvc;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.SendGrid;

namespace A4Survey.Controllers.Home
{
    public class NotificationController : Controller
    {
        public NotificationController()
        {
        }

        [HttpPost]
        [AllowAnonymous]
        public ActionResult SendGrid()
        {
            try
            {
                SendGridNotificationService service = SendGridNotificationService.Current;

                // JSON is matched by prefix, so a charset suffix is allowed, but the form content
                // type must match exactly.
                if (Request.ContentType.StartsWith("application/json"))
                {
                    using (StreamReader sr = new StreamReader(Request.InputStream))
                    {
                        service.HandleJsonRequest(sr.ReadToEnd());
                    }
                }
                else if (Request.ContentType == "application/x-www-form-urlencoded")
                {
                    service.HandleFormRequest(Request.Form);
                }
                else
                {
                    throw new SendGridRequestException(string.Empty);
                }
            }
            catch (InvalidHttpNotificationException)
            {
                // Invalid posts are logged together with the sender's IP address.
                Logger.Warning(string.Format("SendGrid Notification Handler is receiving unvalid posts from IP {0}", Request.UserHostAddress));
            }
            catch (MaxSendingRetryException exSendingRetry)
            {
                Logger.Error(exSendingRetry, string.Format("Unable to reach the server id {0} after {1} retries", exSendingRetry.ServerId, exSendingRetry.RetryCount));
            }
            catch (Exception ex)
            {
                Logger.Warning(ex.ToString());
            }

            return new HttpStatusCodeResult(HttpStatusCode.OK);
        }
    }
}
