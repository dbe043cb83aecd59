/*
 * Exception for an action property that the action does not expect; it keeps the name and reports
 * the ActionUnexpectedProperty code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class UnexpectedActionPropertyException : SurveyEngineException
    {
        public string PropertyName { get; set; }

        public UnexpectedActionPropertyException(string _propertyName)
            : base()
        {
            PropertyName = _propertyName;
        }

        public override string Message
        {
            // For PropertyName "delay" the message reads
            // "##ErrorMessage_UnexpectedActionProperty##:delay".
            get { return string.Format("##ErrorMessage_UnexpectedActionProperty##:{0}", PropertyName); }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.ActionUnexpectedProperty; }
        }
    }
}
