/*
 * Exception signalling that the respondent's sequence has run past the last question; it carries
 * no data, only the RespondentSequenceEnd code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class QuestionnaireEndReachedException : SurveyEngineException
    {
        public QuestionnaireEndReachedException()
            : base()
        {
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.RespondentSequenceEnd; }
        }
    }
}
