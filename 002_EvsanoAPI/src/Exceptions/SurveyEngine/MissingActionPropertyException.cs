/*
 * Exception for an action that lacks a required property; it keeps the property name and reports
 * the MissingActionProperty code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class MissingActionPropertyException : SurveyEngineException
    {
        public string PropertyName { get; set; }

        public MissingActionPropertyException(string _propertyName)
            : base()
        {
            PropertyName = _propertyName;
        }

        public override string Message
        {
            // For PropertyName "target" the message reads
            // "##ErrorMessage_MissingActionProperty##:target".
            get { return string.Format("##ErrorMessage_MissingActionProperty##:{0}", PropertyName); }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.MissingActionProperty; }
        }
    }
}
