using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.Interfaces;

namespace Torrira.SAT.BLL.SMS
{
    /// <summary>
    /// Sends SMS through Mailjet's SMS API (at the MailjetSmsApiUrl setting) with an account's
    /// bearer token, and reads back the delivery status of the messages sent, for the SMS status
    /// task. Written from its callers (the SMS sender and status tasks of 958 and the portal's SMS
    /// configuration test).
    /// </summary>
    public class MailjetSenderService : ISMSSenderService
    {
        private const string DEFAULT_API_URL = "https://api.mailjet.com/v4/";
        private const int STATUS_PENDING = 1;
        private const int STATUS_SENT = 2;
        private const int STATUS_DELIVERED = 3;

        private readonly string apiUrl;
        private string senderName;
        private string apiToken;
        private int? outgoingConfigurationId;

        public MailjetSenderService()
        {
            apiUrl = ConfigManager.ApplicationConfig.GetString("MailjetSmsApiUrl", DEFAULT_API_URL).TrimEnd('/') + "/";
        }

        public SMSProviderType ProviderType => SMSProviderType.Mailjet;

        public int? OutgoingConfigurationId => outgoingConfigurationId;

        /// <summary>The account's name is the sender shown to recipients; its token signs every request.</summary>
        public void InitializeSenderService(string senderName, string apiToken, int? outgoingConfigurationId = null)
        {
            this.senderName = senderName;
            this.apiToken = apiToken;
            this.outgoingConfigurationId = outgoingConfigurationId;
        }

        /// <summary>Only the token is tested (the account's messages are listed); no message is sent.</summary>
        public bool TestConnection(string toNumber, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                Request("GET", "sms?Limit=1", null);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        public void SendMessage(string toNumber, string text, int respondentId, ref string messageId, ref string responseMessage, ref SMSMessageStatus smsSecondStatus, string mediaURL = null)
        {
            var answer = Request("POST", "sms-send", new JObject { ["From"] = senderName, ["To"] = toNumber, ["Text"] = text });
            messageId = (string)answer["MessageId"];
            ReadStatus(answer, out smsSecondStatus, out responseMessage);
        }

        /// <summary>
        /// Asks Mailjet for the status of every message of the distribution that is still only Sent,
        /// and records each final status (a message not delivered counts as a bounce). True once no
        /// message is left waiting for its final status; otherwise executionResult says how many
        /// wait, and the task tries again later.
        /// </summary>
        public bool UpdateSMSDistributionRespondentWithLatestStatus(int clientId, int surveyId, int distributionId, ref string executionResult)
        {
            var dataContext = DataContext.Get(clientId);
            var configurations = new List<OutgoingSMSConfiguration>();
            var toRefresh = dataContext.Distribute.GetSMSDistributionRespondentToRefreshList(distributionId, ref configurations);
            if (toRefresh == null || toRefresh.Count == 0)
            {
                executionResult = "No SMS status to refresh";
                return true;
            }

            int waiting = 0;
            foreach (var history in toRefresh)
            {
                var configuration = configurations.First(c => c.Id == history.OutgoingConfigurationId);
                InitializeSenderService(configuration.Name, configuration.AuthenticationToken, configuration.Id);

                ReadStatus(Request("GET", "sms/" + Uri.EscapeDataString(history.MessageId), null), out SMSMessageStatus status, out string description);
                if (status == SMSMessageStatus.Sent || status == SMSMessageStatus.Sending)
                {
                    waiting++;
                    continue;
                }

                dataContext.Distribute.CreateSMSDistributionHistory(surveyId, distributionId, history.RespondentId ?? 0, history.RecipientPhone, status, status == SMSMessageStatus.Delivered ? null : description, history.MessageId, configuration.Id);
                if (status != SMSMessageStatus.Delivered)
                {
                    dataContext.Survey.IncrementProjectBounceEmails(surveyId, 1);
                }
            }

            executionResult = string.Format("{0} SMS status(es) refreshed, {1} still waiting", toRefresh.Count - waiting, waiting);
            return waiting == 0;
        }

        /// <summary>Mailjet's status codes: 1 pending, 2 sent, 3 delivered; any other code is a failure.</summary>
        private static void ReadStatus(JObject message, out SMSMessageStatus status, out string description)
        {
            var data = message["Data"] as JArray;
            var statusToken = (data != null && data.Count > 0 ? data[0] : message)["Status"];
            int code = statusToken?["Code"]?.Value<int>() ?? 0;
            description = (string)statusToken?["Description"];
            switch (code)
            {
                case STATUS_PENDING:
                    status = SMSMessageStatus.Sending;
                    break;
                case STATUS_SENT:
                    status = SMSMessageStatus.Sent;
                    break;
                case STATUS_DELIVERED:
                    status = SMSMessageStatus.Delivered;
                    break;
                default:
                    status = SMSMessageStatus.Undelivered;
                    break;
            }
        }

        /// <summary>A refusal of the API is thrown with Mailjet's error message.</summary>
        private JObject Request(string method, string route, JObject body)
        {
            var request = WebRequest.CreateHttp(apiUrl + route);
            request.Method = method;
            request.Headers[HttpRequestHeader.Authorization] = "Bearer " + apiToken;
            if (body != null)
            {
                byte[] content = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
                request.ContentType = "application/json";
                request.ContentLength = content.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(content, 0, content.Length);
                }
            }

            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return JObject.Parse(reader.ReadToEnd());
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                string error;
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    error = reader.ReadToEnd();
                }
                Logger.Error(ex, "Mailjet SMS API refused {0} {1}: {2}", method, route, error);
                string message = error.TrimStart().StartsWith("{") ? (string)JObject.Parse(error)["ErrorMessage"] : null;
                throw new Exception(string.IsNullOrEmpty(message) ? ex.Message : message, ex);
            }
        }
    }
}
