/*
 * Defines an SMS sender contract: the provider identity, a connection test that reports errors
 * through an out string, and message sending that returns its results through ref parameters.
 */
using Evsano.API.Email;
using Evsano.API.Enums;

namespace Torrira.SAT.BLL.Interfaces {
    public interface ISMSSenderService
    {
        SMSProviderType ProviderType { get; }
        int? OutgoingConfigurationId { get; }
        bool TestConnection(string toNumber, out string errorMessage);
        void SendMessage(string toNumber, string text, int respondentId, ref string messageId, 
            ref string responseMessage, ref SMSMessageStatus smsSecondStatus, string mediaURL = null);
    }

}
