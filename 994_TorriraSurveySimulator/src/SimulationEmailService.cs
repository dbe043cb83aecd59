/*
 * Email service that sends nothing: creating a survey email always returns id 0, and attachments
 * are discarded.
 */
using Torrira.SurveyEngine.BLL.Email;

namespace Torrira.SurveySimulator
{
    public class SimulationEmailService : IEmailService
    {
        public int CreateSurveyEmail(EmailData emailData)
        {
            return 0;
        }

        public void CreateEmailAttachment(int emailInvitationId, byte[] contents)
        {
        }
    }
}
