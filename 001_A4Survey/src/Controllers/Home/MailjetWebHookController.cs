/*
 * Receives email event webhooks and records each event's delivery status against the invitation
 * that sent the mail. The JSON body may hold one event or an array, and each event carries a
 * payload string whose unique args identify the server, client, survey, invitation and respondent,
 * plus an API key and secret. An event is handled only if its token checks out. If its server id
 * matches this server, the status is saved through the facade, and unsubscribes and error events
 * get their follow-up actions. Events that belong to another server are forwarded to that server's
 * external address. Failures are logged, and the caller always gets 200 OK.
 */
using Evsano.API.Enums;
using Evsano.API.Interfaces.Facades;
using Evsano.Data;
using Evsano.Data.Facades.Webhook;
using Evsano.Framework;
using A4Survey.Areas.Home.Models;
using A4Survey.Results;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Mvc;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.SendGrid;
using System.IO;
using System.Linq;


namespace A4Survey.Controllers.Home
{
    [AllowAnonymous]
    public class MailjetWebHookController : Controller
    {
        /// <summary>
        /// Used both to check tokens and to save statuses; the second constructor lets a different
        /// implementation be passed in.
        /// </summary>
        private IWebhookFacade _webhookFacade;
        /// <summary>
        /// Set again for every event that has all three fields, before it is read by
        /// SendNotificationToServer; until then it is null.
        /// </summary>
        private SendGridNotificationServiceConfiguration configuration;

        /// <summary>
        /// Limits forwarding: because the check uses retry++ after each request, at most five
        /// requests are sent before MaxSendingRetryException is thrown.
        /// </summary>
        const int MAX_RETRY_SENDINGRESPONSE = 3;

        public MailjetWebHookController()
        {
            this._webhookFacade = new WebhookFacade();
        }

        /// <summary>
        /// With a null argument this behaves like the parameterless constructor.
        /// </summary>
        public MailjetWebHookController(IWebhookFacade webhookFacade = null)
        {
            this._webhookFacade = webhookFacade ?? new WebhookFacade();
        }
        /// <summary>
        /// Method to get Mailjet Response Status
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public ActionResult SetMessageStatus()
        {
            Payload argument = null;
            List<MailjetJsonResponse> responses = null;
            // The ids stay 0 when a value can't be parsed, because GetNumericValue turns any bad
            // text into 0.
            int invitationId = 0, surveyId = 0, clientId = 0, respondentId = 0, serverId = 0;
            string responseEvent = string.Empty, mailId = string.Empty, payload = string.Empty, responseStatus = string.Empty;
            try
            {
                Torrira.Diagnostic.Logger.Info("Mailjet response action started.");

                // A prefix match, so a value such as "application/json; charset=utf-8" is
                // accepted; any other content type is only logged, and the response is still 200.
                if (Request.ContentType.StartsWith(@"application/json"))
                {
                    // HandleResponseJson returns null if reading or parsing fails, which ends up
                    // in the "Response item list not available" branch.
                    responses = this.HandleResponseJson();
                    if (responses != null && responses.Count > 0)
                    {
                        argument = new Payload();
                        foreach (var mailjetJsonResponse in responses)
                        {
                            responseEvent = mailjetJsonResponse.Event;
                            mailId = mailjetJsonResponse.Email;
                            payload = mailjetJsonResponse.Payload;
                            // An event missing its event name, email or payload is skipped with an
                            // info log, and the loop moves on to the next event.
                            if (!string.IsNullOrWhiteSpace(responseEvent) && !string.IsNullOrWhiteSpace(mailId) && !string.IsNullOrWhiteSpace(payload))
                            {
                                configuration = SendGridNotificationServiceConfiguration.CreateForCurrentServer();
                                // The payload is a JSON string nested inside the event, so it is
                                // parsed a second time to reach Unique_Args.
                                argument = JsonConvert.DeserializeObject<Payload>(mailjetJsonResponse.Payload);
                                if (argument != null && argument.Unique_Args != null)
                                {
                                    // The token is checked before the ids are parsed, but its
                                    // result is tested only after serverId and surveyId are read.
                                    // An invalid token drops the event; the validator has already
                                    // logged why.
                                    bool IsValidToken = ValidateMailjetWebhookToken(argument);

                                    serverId = GetNumericValue(argument.Unique_Args.ServerId.Trim());
                                    surveyId = GetNumericValue(argument.Unique_Args.SurveyId.Trim());

                                    if (IsValidToken)
                                    {
                                        // The server id chooses between local handling and
                                        // forwarding the event to the server it belongs to.
                                        if (configuration.GetCurrentServerId() == serverId)
                                        {
                                            clientId = GetNumericValue(argument.Unique_Args.ClientId.Trim());
                                            respondentId = GetNumericValue(argument.Unique_Args.RespondentId.Trim());
                                            invitationId = GetNumericValue(argument.Unique_Args.InvitationId.Trim());

                                            // A bounce flagged as hard is recorded as
                                            // "hardbounce", so it maps to HardBounced instead of
                                            // Bounced.
                                            responseEvent = (responseEvent.Equals("bounce", StringComparison.OrdinalIgnoreCase) && mailjetJsonResponse.HardBounce) ? "hardbounce" : responseEvent;

                                            // For example, "open" maps to Opened, and the save
                                            // receives the enum name "Opened" as text.
                                            responseStatus = GetResponseStatus(responseEvent).ToString();

                                            // Bounce, hardbounce, unsub, spam and blocked all
                                            // count as errors, so an unsubscribe also carries an
                                            // error text and raises the bounce count.
                                            var errorStatus = new string[] { "bounce", "hardbounce", "unsub", "spam", "blocked" }.Any(i => i.Equals(responseEvent, StringComparison.OrdinalIgnoreCase));
                                            string error = string.Empty;
                                            if (errorStatus)
                                            {
                                                string errorType = string.Empty;
                                                // If ErrorRelatedTo has no entry in the lookup,
                                                // errorType is left empty and the raw Error text
                                                // from the event is used instead.
                                                MailjetResponse.MailjetEmailErrors.TryGetValue(mailjetJsonResponse.ErrorRelatedTo, out errorType);
                                                error = string.IsNullOrWhiteSpace(errorType) ? mailjetJsonResponse.Error : errorType;
                                            }
                                            // This inner catch logs a failed save or follow-up at
                                            // Info level, so one bad event doesn't stop the rest
                                            // of the batch.
                                            try
                                            {
                                                var result = _webhookFacade.SaveMessageStatus(clientId, surveyId, invitationId, respondentId, mailId, responseStatus, error, mailjetJsonResponse.CustomId);
                                                // The exclusion list and bounce count are touched
                                                // only when the save reports a positive result.
                                                if (result > 0)
                                                {
                                                    if (responseEvent.Equals("unsub", StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        // Unsubscribed addresses are added to the client's
                                                        // exclusion list for this survey and respondent.
                                                        DataContext.Get(clientId).Distribute.ModifyExclusionList(mailId, string.Empty, surveyId, respondentId, string.Empty);
                                                    }

                                                    if (errorStatus)
                                                    {
                                                        // Each error event adds exactly one to the project's
                                                        // bounce count.
                                                        DataContext.Get(clientId).Survey.IncrementProjectBounceEmails(surveyId, 1);

                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Torrira.Diagnostic.Logger.Info(ex.ToString());
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Only MaxSendingRetryException is caught here. Any
                                                // other forwarding error reaches the outer catch,
                                                // which ends processing of the remaining events.
                                                this.SendNotificationToServer(mailjetJsonResponse, serverId, surveyId);
                                            }
                                            catch (MaxSendingRetryException ex)
                                            {
                                                Torrira.Diagnostic.Logger.Error(ex, string.Format("Unable to reach the server id {0} after {1} retries", ex.ServerId, ex.RetryCount));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Torrira.Diagnostic.Logger.Info("Payload argument not available for the current json response.");
                                }
                            }
                            else
                            {
                                Torrira.Diagnostic.Logger.Info("All details not available for the current json response.");
                            }
                        }
                    }
                    else
                    {
                        Torrira.Diagnostic.Logger.Error(new Exception("Response item list not available."));
                    }
                }
                else
                {
                    Torrira.Diagnostic.Logger.Error(new Exception("Content type is not supported for response."));
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
            }
            Torrira.Diagnostic.Logger.Info("Mailjet response action end.");

            // Every path, including a rejected content type and caught exceptions, ends with 200
            // OK.
            return new HttpStatusCodeResult(HttpStatusCode.OK);
        }

        /// <summary>
        /// Returns false when the key or secret is blank or when validation throws. The log records
        /// only whether each one was present, never their values.
        /// </summary>
        private bool ValidateMailjetWebhookToken(Payload payload)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(payload.Unique_Args.ApiKey) || string.IsNullOrWhiteSpace(payload.Unique_Args.ApiSecret))
                {
                    Torrira.Diagnostic.Logger.Error(new Exception("Webhook token not present :- Key present:" + !string.IsNullOrWhiteSpace(payload.Unique_Args.ApiKey) + ", Secret present:" + !string.IsNullOrWhiteSpace(payload.Unique_Args.ApiSecret)));
                    return false;
                }

                return _webhookFacade.ValidateResponseToken(payload.Unique_Args.ClientId, payload.Unique_Args.SurveyId, payload.Unique_Args.InvitationId, payload.Unique_Args.ApiKey, payload.Unique_Args.ApiSecret);
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Matches event names case-insensitively through ToLower, and unknown names map to
        /// Processing. The initial Failed value is never returned, because every switch branch and
        /// the catch overwrite it; a null name throws and also gives Processing.
        /// </summary>
        private EmailInvitationStatus GetResponseStatus(string responseStatus)
        {
            var responseInvitationStatus = EmailInvitationStatus.Failed;
            try
            {
                switch (responseStatus.ToLower())
                {
                    case "sent":
                        responseInvitationStatus = EmailInvitationStatus.Delivered;
                        break;
                    case "open":
                        responseInvitationStatus = EmailInvitationStatus.Opened;
                        break;
                    case "click":
                        responseInvitationStatus = EmailInvitationStatus.Clicked;
                        break;
                    case "bounce":
                        responseInvitationStatus = EmailInvitationStatus.Bounced;
                        break;
                    case "hardbounce":
                        responseInvitationStatus = EmailInvitationStatus.HardBounced;
                        break;
                    case "blocked":
                        responseInvitationStatus = EmailInvitationStatus.Blocked;
                        break;
                    case "unsub":
                        responseInvitationStatus = EmailInvitationStatus.Unsubscribed;
                        break;
                    case "spam":
                        responseInvitationStatus = EmailInvitationStatus.SPAM;
                        break;
                    default:
                        responseInvitationStatus = EmailInvitationStatus.Processing;
                        break;
                };
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                responseInvitationStatus = EmailInvitationStatus.Processing;
            }
            return responseInvitationStatus;
        }

        /// <summary>
        /// TryParse leaves 0 on failure, so "12" gives 12 while "12a" or null give 0.
        /// </summary>
        private int GetNumericValue(string num)
        {
            int result = 0;
            int.TryParse(num, out result);
            return result;
        }

        private List<MailjetJsonResponse> HandleResponseJson()
        {
            try
            {
                var inputStream = Request.InputStream;
                // The stream is rewound to the start so the whole body is read even if its
                // position was moved earlier in the request.
                inputStream.Seek(0, System.IO.SeekOrigin.Begin);
                var jsonRawResponse = new StreamReader(inputStream).ReadToEnd();
                Torrira.Diagnostic.Logger.Info("jsonResponse length : - " + jsonRawResponse.Length);

                // A single object is tried first. A JSON array can't be read as one object, so it
                // throws and the list form is parsed instead.
                try
                {
                    return new List<MailjetJsonResponse>()
                    {
                        JsonConvert.DeserializeObject<MailjetJsonResponse>(jsonRawResponse)
                    };
                }
                catch
                {
                    return JsonConvert.DeserializeObject<List<MailjetJsonResponse>>(jsonRawResponse);
                }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Forwards the event, serialized back to JSON, by POST to the owning server, and repeats
        /// the POST while the reply is not 200 OK.
        /// </summary>
        private void SendNotificationToServer(MailjetJsonResponse mailjetJsonResponse, int serverId, int surveyId)
        {
            var response = JsonConvert.SerializeObject(mailjetJsonResponse);
            HttpWebResponse httpWebResponse = null;
            int retry = 0;
            do
            {
                // A new request is built on each pass, because a WebRequest can't be sent twice.
                var request = System.Net.WebRequest.Create(this.configuration.GetExternalAddress(serverId));
                request.ContentType = "application/json; charset=utf-8";
                request.Method = "POST";
                // The length is counted in UTF-8 bytes, which matches the StreamWriter's default
                // UTF-8 encoding without a byte-order mark.
                request.ContentLength = System.Text.Encoding.UTF8.GetByteCount(response);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(response);
                    streamWriter.Close();
                }
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The check comes after the response is read. Counting 0 to 4, the fifth request
                // throws even if it succeeded, while an OK on an earlier attempt ends the loop.
                if (retry++ > MAX_RETRY_SENDINGRESPONSE)
                {
                    throw new MaxSendingRetryException(MAX_RETRY_SENDINGRESPONSE, surveyId);
                }
            }
            while (httpWebResponse != null && httpWebResponse.StatusCode != HttpStatusCode.OK);
        }
    }
}
