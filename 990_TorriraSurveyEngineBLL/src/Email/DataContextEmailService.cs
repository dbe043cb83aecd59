using Evsano.Data;

namespace Torrira.SurveyEngine.BLL.Email
{
    /// <summary>
    /// Uses Acuity DataContext to retrieve Acuity's emails service outside of acuity package
    /// Use this implementation of IEmailService in the SurveyEngine project : survey.engine.bll
    /// </summary>
    public class DataContextEmailService : IEmailService
    {
        public int CreateSurveyEmail(EmailData emailData)
        {
           // The result of Distribute.CreateSurveyEmail is returned unchanged. Arguments are
           // passed by position, so their order must follow that method's parameters.
           return  DataContext.Current.Distribute.CreateSurveyEmail(
                emailData.SurveyId,
                emailData.CustomSubject,
                emailData.CustomMessage,
                emailData.Recipients,
                emailData.FromEmailAddress,
                emailData.ReplyTo,
                emailData.Cc,
                emailData.SurveyAnswers,
                emailData.SurveyName,
                emailData.RespondentId);
        }
    }
}
