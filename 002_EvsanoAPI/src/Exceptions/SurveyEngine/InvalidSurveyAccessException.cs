/*
 * Exception for every case where a respondent may not enter a survey; it carries a reason code
 * and, optionally, the respondent involved. All of them report the InactiveSurveyMessage code, and
 * subclasses reuse it for specific cases.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class InvalidSurveyAccessException : SurveyEngineException
    {
        /// <summary>
        /// Values are set explicitly, so they stay fixed however the members are ordered;
        /// LicenseOverSubscribe is 703 although it is listed later.
        /// </summary>
        public enum ExceptionReason
        {
            InvalidArguments = 100,
            InvalidClientId = 101,
            DateOutOrRange = 200,
            ProjectStopped = 300,
            AllowSaveNContinueOptionIsOff = 400,
            ProjectModeUnspecified = 500,
            RespondentIsInactive = 600,
            RespondentIsBlocked = 601,
            RespondentNotFound = 602,
            MaxAllowedSessionReached = 700,
            MaxAllowedSurveyReached = 701,
            MaxAllowedConcurentConnectionsReached = 702,
            SAMLMissingClaimAttribute = 800,
            SAMLRespondentNotFound = 801,
            SurveySessionExpired = 900,
            LicenseOverSubscribe = 703,
            LinkIsNotActive = 1000,
            SurveyUnreachable = 1001,
            TestIsDisabled = 1002,
            HttpError = 1003
        }

        public ExceptionReason Reason { get; private set; }

        public Evsano.API.SurveyEngine.IRespondent Respondent { get; private set; }

        public InvalidSurveyAccessException(ExceptionReason _reason, API.SurveyEngine.IRespondent respondent = null)
        {
            Reason = _reason;
            Respondent = respondent;
        }

        /// <summary>
        /// Reason is formatted by name, e.g.
        /// "##ErrorMessage_InvalidSurveyAccess:RespondentIsBlocked##"; a value outside the enum
        /// prints as its number.
        /// </summary>
        public override string Message => $"##ErrorMessage_InvalidSurveyAccess:{this.Reason}##";
        public override Enums.MessageCodeType ErrorMessageCode => Enums.MessageCodeType.InactiveSurveyMessage;
    }
}
