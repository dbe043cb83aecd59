
/*
 * Contract for creating a survey email from EmailData, returning an int.
 */
namespace Torrira.SurveyEngine.BLL.Email
{
    public interface IEmailService
    {
        int CreateSurveyEmail(EmailData emailData);
    }
}
