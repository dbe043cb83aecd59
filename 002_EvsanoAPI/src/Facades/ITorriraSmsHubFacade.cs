/*
 * Declares one SMS send taking sender, credentials, recipient, body and media URL, with nullable
 * distribution, survey and respondent ids.
 */
namespace Evsano.API.Facades
{
    public interface ITorriraSmsHubFacade
    {
        void SendSms(
            string senderName,
            string userName,
            string apiKey,
            string to,
            string body,
            string mediaUrl,
            int? distributionId,
            int? surveyId,
            int? respondentId);
    }
}
