/*
 * Exception for a question type id that maps to no known system type; the id is set once in the
 * constructor and reported with a fixed code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class UnknownSystemTypeException : SurveyEngineException
    {
        public int QuestionTypeId { get; private set; }

        public UnknownSystemTypeException(int questionTypeId)
            : base()
        {
            QuestionTypeId = questionTypeId;
        }

        public override string Message
        {
            get
            {
                // Type id 99 yields "##ErrorMessage_UnknownSystemTypeException##:99".
                return string.Format("##ErrorMessage_UnknownSystemTypeException##:{0}", QuestionTypeId);
            }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.UnknownSystemTypeException; }
        }
    }
}
