/*
 * Exception for a questionnaire that exists but is not published, naming the client and survey; it
 * reports the QuestionnaireNotPublished code and has no inner exception.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class QuestionnaireNotPublishedException : SurveyEngineException
    {
        public int ClientId { get; set; }
        public int SurveyId { get; set; }

        public QuestionnaireNotPublishedException(int clientId, int surveyId)
            : base()
        {
            this.ClientId = clientId;
            this.SurveyId = surveyId;
        }

        public override string Message
        {
            get
            {
                // Client 5, survey 42 yields "##ErrorMessage_QuestionnaireNotPublished##:5,42".
                return string.Format("##ErrorMessage_QuestionnaireNotPublished##:{0},{1}", this.ClientId, this.SurveyId);
            }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get
            {
                return MessageCodeType.QuestionnaireNotPublished;
            }
        }
    }
}
