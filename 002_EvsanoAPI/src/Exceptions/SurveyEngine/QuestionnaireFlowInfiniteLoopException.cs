/*
 * Exception raised when questionnaire flow loops without end; it carries no data and reports a
 * fixed marker message with the InvalidQuestionnaireInfiniteLoop code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class QuestionnaireFlowInfiniteLoopException : SurveyEngineException
    {
        public QuestionnaireFlowInfiniteLoopException()
        {
        }

        public override string Message
        {
            get { return "##ErrorMessage_QuestionnaireFlowInfiniteLoop##"; }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.InvalidQuestionnaireInfiniteLoop; }
        }
    }
}
