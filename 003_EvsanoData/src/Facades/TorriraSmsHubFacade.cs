/*
 * Forwards one SMS send request to the SMS hub proxy. The request combines the caller's sender,
 * credentials, recipient, text and optional media URL with the facade's ClientId and optional
 * distribution, survey and respondent ids.
 */
using Evsano.API.Facades;
using Evsano.API.Interfaces;
using Evsano.Model;
using Newtonsoft.Json;

namespace Evsano.Data.Facades
{
    public class TorriraSmsHubFacade : DataContextFacade, ITorriraSmsHubFacade
    {
        private readonly ITorriraSmsHubProxy proxy;
        public TorriraSmsHubFacade(DataContext context, ITorriraSmsHubProxy proxy) : base(context)
        {
            this.proxy = proxy;
        }

        /// <summary>
        /// Request payload; each JsonProperty fixes the camelCase key Json.NET writes for that
        /// field.
        /// </summary>
        private class SendSmsRequestData
        {
            [JsonProperty("userName")]
            public string UserName { get; set; }
            [JsonProperty("apiKey")]
            public string ApiKey { get; set; }
            [JsonProperty("userSender")]
            public string UserSender { get; set; }
            [JsonProperty("to")]
            public string To { get; set; }
            [JsonProperty("body")]
            public string Body { get; set; }
            [JsonProperty("mediaUrl")]
            public string MediaUrl { get; set; }
            [JsonProperty("clientId")]
            public int ClientId { get; set; }
            [JsonProperty("distributionId")]
            public int? DistributionId { get; set; }
            [JsonProperty("surveyId")]
            public int? SurveyId { get; set; }
            [JsonProperty("respondentId")]
            public int? RespondentId { get; set; }
        }

        public void SendSms(string senderName,
            string userName,
            string apiKey,
            string to,
            string body,
            string mediaUrl,
            int? distributionId,
            int? surveyId,
            int? respondentId)
        {
            SendSmsRequestData urlParameters = new SendSmsRequestData
            {
                UserName = userName,
                ApiKey = apiKey,
                UserSender = senderName,
                To = to,
                Body = body,
                MediaUrl = mediaUrl,
                ClientId = this.ClientId,
                DistributionId = distributionId,
                SurveyId = surveyId,
                RespondentId = respondentId
            };

            // The payload goes in as the third argument, and any result of the call is not used
            // here.
            proxy.ExecutePostRequest(null, null, urlParameters, false);
        }
    }
}
