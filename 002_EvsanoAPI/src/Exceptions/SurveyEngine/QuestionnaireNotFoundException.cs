/*
 * Exception for a questionnaire that cannot be found for a client and survey, with an optional
 * chained cause; it reports the QuestionnaireNotFound code.
 */
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class QuestionnaireNotFoundException : SurveyEngineException
    {
        public int ClientId { get; set; }
        public int SurveyId { get; set; }

        public QuestionnaireNotFoundException(int clientId, int surveyId, Exception innerException = null)
            : base(innerException)
        {
            this.ClientId = clientId;
            this.SurveyId = surveyId;
        }

        /// <summary>
        /// Ids are comma-separated, so client 5 and survey 42 give
        /// "##ErrorMessage_QuestionnaireNotFound##:5,42".
        /// </summary>
        public override string Message => $"##ErrorMessage_QuestionnaireNotFound##:{this.ClientId},{this.SurveyId}";
        public override Enums.MessageCodeType ErrorMessageCode => Enums.MessageCodeType.QuestionnaireNotFound;
    }
}
