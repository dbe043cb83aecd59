/*
 * Handles a device confirmation link by passing the activation code, device id and email to the
 * web API's panelist device confirmation endpoint with a GET request. It then reads the JSON reply
 * and renders the Confirmation view with either the completed text or the failure text. If
 * anything throws along the way, the error is logged and the action answers with an empty 200
 * status instead of the view.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Mvc;
using Evsano.API.Enums;
using Evsano.API.WebAPI.Results;
using Evsano.Data;
using Torrira.Diagnostic;
using Resources;
using Torrira.SAT.BLL.SendGrid;

using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace A4Survey.Controllers.Home
{
    public class DeviceController : Controller
    {
        [AllowAnonymous]
        public ActionResult Confirmation(string activationCode, string deviceId, string email)
        {
            try
            {
                // Each query value is URL-encoded, so characters such as & or + in an email cannot
                // split or change the query string.
                var webRequest = (HttpWebRequest)WebRequest.Create(
                    $"{SitesInfo.Current.A4WebAPIUrl}panel/panelist/device/Confirmation?activationCode={HttpUtility.UrlEncode(activationCode)}&deviceId={HttpUtility.UrlEncode(deviceId)}&email={HttpUtility.UrlEncode(email)}");

                webRequest.UserAgent = "A4S Client";
                webRequest.ContentType = "application/json; charset=utf-8";
                webRequest.Method = "GET";
                webRequest.ContentLength = 0;

                // GetResponse throws a WebException for error statuses, and that exception lands
                // in the general catch below.
                var httpResponse = (HttpWebResponse)webRequest.GetResponse();

                string result = null;
                // Only a 200 reply is read. Any other success code leaves result null, which later
                // produces the failure message.
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    var stream = httpResponse.GetResponseStream();
                    var streamReader = new StreamReader(stream);
                    result = streamReader.ReadToEnd();
                    streamReader.Close();
                    stream.Close();
                }

                // The body is deserialized only when a non-empty body was read; otherwise
                // confirmedResponse stays null.
                var confirmedResponse = (httpResponse != null && !string.IsNullOrEmpty(result)) ? JsonConvert.DeserializeObject<DeviceConfirmationResult>(result) : null;
                // A null result and a Failed status both map to the failure text; every other
                // status counts as completed.
                var confirmationMessage = confirmedResponse == null || confirmedResponse.registrationStatus == DeviceConfirmationCode.Failed ? ErrorMessages.DeviceRegistrationFailed : InlineTexts.DeviceRegistrationCompleted;

                // The cast to object makes View take the (viewName, model) overload instead of
                // treating the message as a master page name.
                return View("Confirmation", (object)confirmationMessage);
            }
            catch (InvalidHttpNotificationException)
            {
                Logger.Warning(string.Format("SendGrid Notification Handler is receiving unvalid posts from IP {0}", Request.UserHostAddress));
            }
            catch (MaxSendingRetryException retryException)
            {
                Logger.Error(retryException, string.Format("Unable to reach the server id {0} after {1} retries", retryException.ServerId, retryException.RetryCount));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
            // Reached only after a caught exception, so the caller gets a bare 200 with no view.
            return new HttpStatusCodeResult(HttpStatusCode.OK);
        }
    }
}
