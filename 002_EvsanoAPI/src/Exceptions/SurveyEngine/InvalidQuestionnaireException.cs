/*
 * Exception raised when a questionnaire cannot be used, carrying a reason value while reporting a
 * fixed error code and a localized resource message.
 */
namespace Evsano.API.Exceptions.SurveyEngine
{
    public class InvalidQuestionnaireException : SurveyEngineException
    {
        /// <summary>
        /// Reason lets catchers tell an empty questionnaire from one with no variables.
        /// </summary>
        public enum InvalidQuestionnaireReason
        {
            NoQuestionFound,
            NoVariableDefined
        }

        public InvalidQuestionnaireException.InvalidQuestionnaireReason Reason { get; private set; }

        public InvalidQuestionnaireException(InvalidQuestionnaireException.InvalidQuestionnaireReason _reason)
        {
            this.Reason = _reason;
        }

        public override Evsano.API.Enums.MessageCodeType ErrorMessageCode
        {
            get
            {
                // Code and message are fixed and do not read Reason, so callers that need the
                // distinction must check Reason.
                return Evsano.API.Enums.MessageCodeType.InvalidQuestionnaireNoQuestionFound;
            }
        }

        public override string Message
        {
            get
            {
                return Evsano.Resources.Exceptions.QuestionnaireNoQuestionFound;
            }
        }
    }
}
