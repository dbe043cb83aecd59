/*
 * Survey-access exception for the session limit, fixing the reason to MaxAllowedSessionReached and
 * recording the client, survey, current session count and limit for the handler.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class MaxAllowedSessionReachedException : InvalidSurveyAccessException
    {
        public int ClientId { get; private set; }
        public int SurveyId { get; private set; }
        public int ActiveSessionCount { get; private set; }
        public int MaxAllowedSession { get; private set; }

        /// <summary>
        /// The respondent is not passed, so Respondent stays null; Message is inherited and shows
        /// only the reason name, not these counts.
        /// </summary>
        public MaxAllowedSessionReachedException(int clientId, int surveyId, int activeSessionCount, int maxAllowedSession)
            : base(ExceptionReason.MaxAllowedSessionReached)
        {
            ClientId = clientId;
            SurveyId = surveyId;
            ActiveSessionCount = activeSessionCount;
            MaxAllowedSession = maxAllowedSession;
        }

        public override Enums.MessageCodeType ErrorMessageCode => Enums.MessageCodeType.InactiveSurveyMessage;
    }
}
