/*
 * Plain holder for unsubscribe details: ids, language, contact and URL values, a message and a
 * confirm flag. The parameterless constructor leaves defaults, and the full one copies each
 * argument to the matching property.
 */
namespace A4Survey.Models
{
    public class UnsubscribeModel
    {
        public UnsubscribeModel()
        {
        }

        /// <summary>
        /// Parameter order puts invitationId before respondentId, unlike the property order, so
        /// callers must pass them in that order.
        /// </summary>
        public UnsubscribeModel(int clientId, int surveyId, int invitationId, int respondentId, string language, string email, string phone, string url, string message, bool confirm)
        {
            this.ClientId = clientId;
            this.SurveyId = surveyId;
            this.InvitationId = invitationId;
            this.RespondentId = respondentId;
            this.Language = language;
            this.Email = email;
            this.Phone = phone;
            this.URL = url;
            this.Message = message;
            this.Confirm = confirm;
        }

        public int ClientId { get; set; }

        public int SurveyId { get; set; }

        public int RespondentId { get; set; }

        public int InvitationId { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string URL { get; set; }

        public string Message { get; set; }

        public bool Confirm { get; set; }
        public string Language { get; set; }
    }
}
