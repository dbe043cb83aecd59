/*
 * Exception for an action property whose value is invalid; it keeps the property name and value
 * and exposes them through a tokenised message and the InvalidActionProperty code.
 */
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class InvalidActionPropertyException : SurveyEngineException
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public InvalidActionPropertyException(string _name, string _value)
        {
            this.Name = _name;
            this.Value = _value;
        }

        public override string Message
        {
            get
            {
                // The message is a marker token, a colon and the name; for Name "color" it reads
                // "##ErrorMessage_InvalidActionProperty##:color".
                return string.Format("##ErrorMessage_InvalidActionProperty##:{0}", this.Name, this.Value);
            }
        }
        public override MessageCodeType ErrorMessageCode
        {
            get
            {
                return MessageCodeType.InvalidActionProperty;
            }
        }
    }
}
