using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    /// <summary>
    /// The survey asked for is being loaded into the survey engine's cache (by this or another
    /// request); the respondent is sent to the loading page, which comes back to the survey.
    /// </summary>
    public class SurveyLoadingException : SurveyEngineException
    {
        public int ClientId { get; private set; }

        public int SurveyId { get; private set; }

        public int Version { get; private set; }

        public SurveyLoadingException(int clientId, int surveyId, int version)
        {
            ClientId = clientId;
            SurveyId = surveyId;
            Version = version;
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.SurveyIsLoading; }
        }
    }
}
