/*
 * Exception for a questionnaire that defines the same variable name twice; the name is set only in
 * the constructor and reported with the QuestionnaireDuplicateVariable code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class QuestionnaireDuplicateVariableException : SurveyEngineException
    {
        public string VariableName { get; private set; }

        public QuestionnaireDuplicateVariableException(string _variableName)
            : base()
        {
            VariableName = _variableName;
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.QuestionnaireDuplicateVariable; }
        }

        public override string Message
        {
            // For VariableName "Q1" this gives
            // "##ErrorMessage_QuestionnaireDuplicateVariableException##:Q1".
            get { return string.Format("##ErrorMessage_QuestionnaireDuplicateVariableException##:{0}", VariableName); }
        }
    }
}
