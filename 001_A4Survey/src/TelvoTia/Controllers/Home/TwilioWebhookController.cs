/*
 * Handles Twilio webhooks. Sent takes delivery status callbacks, with client, survey, distribution
 * and respondent ids in the request route, and records SMS distribution history for final
 * statuses. Reply handles incoming texts: it finds the outgoing-number configuration for the
 * number the text was sent to, then applies STOP, START and HELP keywords. It always answers with
 * one TwiML SMS message.
 */
using Evsano.API.Analyze;
using Evsano.API.DTO.Themes.V2;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Analyze;
using Evsano.Data.Reports;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Newtonsoft.Json;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Twilio.TwiML;
using Torrira.SAT.BLL.SMS;
using Torrira.SAT.BLL;
using Torrira.Diagnostic;
using Twilio.TwiML.Mvc;

namespace TelvoTia.Controllers.Home
{
    public class TwilioWebhookController : TwilioController
    {
        [HttpPost, AllowAnonymous]
        public ActionResult Sent(int clientId, int surveyId, int distributionId, int respondentId)
        {
            // The raw body is read as ASCII and parsed as a URL-encoded form to get MessageStatus,
            // To and ErrorCode.
            byte[] data = Request.BinaryRead(Request.ContentLength);
            string postData = Encoding.ASCII.GetString(data);
            Logger.Info($"SMS sent {postData}");

            var queryStrings = HttpUtility.ParseQueryString(postData);
            var messageStatus = queryStrings.Get("MessageStatus");
            Logger.Debug($"SMS message status {messageStatus}, Distribution: {distributionId}, Client: {clientId}, SurveyId: {surveyId}, RespondentId: {respondentId}");
            // An empty status records nothing, but the callback still gets an empty text/plain
            // response.
            if (!string.IsNullOrWhiteSpace(messageStatus))
            {
                var dataContext = DataContext.Get(clientId);
                // Only these final statuses are recorded, compared without regard to case. Any
                // other value, such as "sent", is ignored.
                var statuses = new[] { "delivered", "undelivered", "failed" };
                bool statusExists = statuses.Any(i => i.Equals(messageStatus, StringComparison.OrdinalIgnoreCase));

                if (clientId > 0
                    && surveyId > 0
                    && distributionId > 0
                    && respondentId > 0
                    && statusExists)
                {
                    var phone = queryStrings.Get("To");

                    // A missing or non-numeric ErrorCode leaves errorCode at 0, so no error
                    // message is built.
                    int.TryParse(queryStrings.Get("ErrorCode"), out int errorCode);
                    string errorMessage = string.Empty;

                    if (errorCode > 0)
                    {
                        string message = string.Empty;
                        TwilioStatusHandler.TwilioSMSErrors.TryGetValue(errorCode, out message);

                        // A code missing from the lookup table gets a generic text. For example,
                        // code 12345 gives "Unable to send message to recipient (Errorcode
                        // 12345)".
                        errorMessage = string.IsNullOrWhiteSpace(message) ? $"Unable to send message to recipient (Errorcode {errorCode})" : message;
                    }

                    dataContext.Distribute.CreateSMSDistributionHistory(surveyId, distributionId, respondentId, phone, GetSMSMessageStatus(messageStatus, errorCode), errorMessage, null);

                    // Only failed outcomes raise the survey's bounce counter, by one per callback.
                    if (new[] { "undelivered", "failed" }.Any(i => i.Equals(messageStatus, StringComparison.OrdinalIgnoreCase)))
                    {
                        dataContext.Survey.IncrementProjectBounceEmails(surveyId, 1);
                    }
                }
            }

            Response.ContentType = "text/plain";
            return new EmptyResult();
        }

        [HttpPost, AllowAnonymous]
        public ActionResult Reply()
        {
            byte[] data = Request.BinaryRead(Request.ContentLength);
            string postData = Encoding.ASCII.GetString(data);
            string body = Request["Body"].Trim();
            // Phone numbers are normalized with StripPhone and then have '+' removed before the
            // lookup and exclusion calls.
            string from = Validator.StripPhone(Request["From"].Trim()).Replace("+", "");
            string to = Validator.StripPhone(Request["To"].Trim()).Replace("+", "");
            // This default reply is sent whenever nothing below changes it, including when the
            // number is not found.
            string replyMessage = InlineTexts.TwilioDefaultMessage;
            Logger.Info($"Twilio incoming SMS received From:{from},To:{Validator.StripPhone(to)},Body:{body}");

            if (!string.IsNullOrEmpty(body) && !string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to))
            {
                // The number the text was sent to identifies the configuration, and through it the
                // client whose exclusion list is changed.
                var outSMS = DataContext.System.FindOutgoingSMSByNumber(to);
                if (outSMS is null)
                    Logger.Info("Did not find phone ");
                else
                {
                    // Keywords must match the whole trimmed body, ignoring case, so "stop please"
                    // does not count as STOP.
                    if (TwilioStatusHandler.STOPMESSAGES.Any(i => i.Equals(body, StringComparison.OrdinalIgnoreCase)))
                    {
                        DataContext.Get(outSMS.ClientId.Value).Distribute.AddExclusion(new ExclusionListItemDTO
                        {
                            Phone = from
                        }, 0);
                        replyMessage = InlineTexts.TwilioStopMessage;
                    }
                    else if (TwilioStatusHandler.STARTMESSAGES.Any(i => i.Equals(body, StringComparison.OrdinalIgnoreCase)))
                    {
                        // START removes the sender from the exclusion list that STOP added them
                        // to.
                        DataContext.Get(outSMS.ClientId.Value).Distribute.DeleteExclusionListNumberByPhone(from, 0);
                        replyMessage = InlineTexts.TwilioStartMessage;
                    }
                    else if (TwilioStatusHandler.HELPMESSAGES.Any(i => i.Equals(body, StringComparison.OrdinalIgnoreCase)))
                    {
                        replyMessage = GetReplyMessage(outSMS, SMSReplyMessageType.Help, InlineTexts.TwilioHelpMessage);
                    }
                }
            }

            var response = new TwilioResponse();
            response.Sms(replyMessage);

            return TwiML(response);
        }

        /// <summary>
        /// ReplyMessages is JSON keyed by SMSReplyMessageType. A null dictionary or a missing key
        /// falls back to the built-in default text.
        /// </summary>
        private string GetReplyMessage(OutgoingSMSConfiguration outSMS, SMSReplyMessageType messageType, string defaultMessage){
            var message = defaultMessage;
            var jsonDictionary = JsonConvert.DeserializeObject<Dictionary<SMSReplyMessageType, string>>(outSMS.ReplyMessages);
            if (jsonDictionary != null && jsonDictionary.ContainsKey(messageType))
            {
                message = jsonDictionary[messageType];
            }

            return message;
        }

        /// <summary>
        /// Any status other than "delivered" is mapped through the error code, so "undelivered" and
        /// "failed" get the same mapping for a given code.
        /// </summary>
        private SMSMessageStatus GetSMSMessageStatus(string messageStatus, int? errorCode)
        {
            if (!messageStatus.Equals("delivered", StringComparison.OrdinalIgnoreCase))
            {
                return new TwilioStatusHandler().GetSMSMessageErrorStatus(errorCode);
            }
            return SMSMessageStatus.Delivered;
        }
    }
}
