/*
 * Exception for a question action that failed to run; it keeps the QuestionActionType that failed
 * and always reports the ActionExecutionFailed code, leaving Message to the base class.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class ActionExecutionFailedException : SurveyEngineException
    {
        public QuestionActionType ActionType { get; set; }

        public ActionExecutionFailedException(QuestionActionType _type) : base()
        {
            this.ActionType = _type;
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.ActionExecutionFailed; }
        }
    }
}
