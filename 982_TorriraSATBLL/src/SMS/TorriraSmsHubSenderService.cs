using System;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.API.Facades;
using Torrira.SAT.BLL.Interfaces;

namespace Torrira.SAT.BLL.SMS
{
    /// <summary>
    /// Sends SMS through the Torrira SMS hub: each message is posted by the data context's SMS hub
    /// facade (to the TorriraSmsHubApiUrl setting) with the account's sender name, user name and
    /// API key, tied to the distribution, survey and respondent it is for. Written from its callers
    /// (the SMS sender task of 958 and the portal's SMS configuration test).
    /// </summary>
    public class TorriraSmsHubSenderService : ISMSSenderService
    {
        private const string TEST_MESSAGE = "Test Sender";

        private readonly ITorriraSmsHubFacade smsHub;
        private readonly int? distributionId;
        private readonly int? surveyId;
        private string senderName;
        private string userName;
        private string apiKey;

        public TorriraSmsHubSenderService(ITorriraSmsHubFacade smsHub, int? distributionId = null, int? surveyId = null)
        {
            this.smsHub = smsHub;
            this.distributionId = distributionId;
            this.surveyId = surveyId;
        }

        public SMSProviderType ProviderType => SMSProviderType.TorriraSmsHub;

        public int? OutgoingConfigurationId => null;

        /// <summary>The account's name is the sender shown to recipients; its id and token sign in to the hub.</summary>
        public void InitializeSenderService(string senderName, string userName, string apiKey)
        {
            this.senderName = senderName;
            this.userName = userName;
            this.apiKey = apiKey;
        }

        /// <summary>Sends a test message to the number; a refusal of the hub is the error message.</summary>
        public bool TestConnection(string toNumber, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                smsHub.SendSms(senderName, userName, apiKey, toNumber, TEST_MESSAGE, null, null, null, null);
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The hub gives no message id back: the message stays Sent, and the hub reports what
        /// follows itself (it is told the distribution, survey and respondent).
        /// </summary>
        public void SendMessage(string toNumber, string text, int respondentId, ref string messageId, ref string responseMessage, ref SMSMessageStatus smsSecondStatus, string mediaURL = null)
        {
            smsHub.SendSms(senderName, userName, apiKey, toNumber, text, mediaURL, distributionId, surveyId, respondentId > 0 ? respondentId : (int?)null);
            smsSecondStatus = SMSMessageStatus.Sent;
        }
    }
}
