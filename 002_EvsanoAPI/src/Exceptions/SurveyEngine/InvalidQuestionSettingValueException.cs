/*
 * Exception for a question setting whose value does not fit its expected type; it keeps the
 * setting name and Type and builds its message from both.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class InvalidQuestionSettingValueException : SurveyEngineException
    {
        /// <summary>
        /// Private fields, so callers can read them only through Message.
        /// </summary>
        string name;
        Type type;

        public InvalidQuestionSettingValueException(string _name, Type _type)
            : base()
        {
            this.name = _name;
            this.type = _type;
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.InvalidQuestionSettingValue; }
        }

        public override string Message
        {
            get
            {
                // Name and type are joined with no separator, e.g. "age" and Int32 give
                // "...:ageSystem.Int32"; a null type makes reading Message throw.
                return string.Format("##ErrorMessage_InvalidQuestionSettingValue##:{0}{1}", name, type.ToString());
            }
        }
    }
}
