#region using

#endregion 

namespace Evsano.API.Interfaces.Facades
{
	/// <summary>
	/// Receives e-mail delivery status callbacks and checks that each callback belongs to a known
	/// client, survey and invitation.
	/// </summary>
	public interface IWebhookFacade
	{
        /// <summary>
        /// All parties are passed as ints here, while ValidateResponseToken takes them as raw
        /// strings from the request.
        /// </summary>
        int SaveMessageStatus (
						int clientId,
						int surveyId,
						int invitationId,
						int respondentId,
						string email,
						string responseStatus,
						string message,
						string messageId
						);

        /// <summary>
        /// Validates the token.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="surveyId">The survey identifier.</param>
        /// <param name="invitationId">The invitation identifier.</param>
        /// <param name="apiKey">The API key.</param>
        /// <param name="apiSecret">The API secret.</param>
        /// <returns>True if validation was successful, or false otherwise.</returns>
        bool ValidateResponseToken(string clientId, string surveyId, string invitationId, string apiKey, string apiSecret);
	}
}
