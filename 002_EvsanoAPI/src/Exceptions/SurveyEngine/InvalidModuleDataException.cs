/*
 * Exception naming the module whose data could not be used; one constructor records only the
 * ModuleId, the other also chains the exception that caused it.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class InvalidModuleDataException : SurveyEngineException
    {
        public int ModuleId { get; set; }

        public InvalidModuleDataException(int _moduleId)
            : base()
        {
            this.ModuleId = _moduleId;
        }

        public InvalidModuleDataException(int _moduleId, Exception _innerException)
            : base(_innerException)
        {
            this.ModuleId = _moduleId;
        }

        public override string Message
        {
            get
            {
                // The id is appended after the marker token, so ModuleId 12 yields
                // "##ErrorMessage_InvalidModuleData##:12".
                return "##ErrorMessage_InvalidModuleData##:" + this.ModuleId;
            }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get
            {
                return MessageCodeType.InvalidModuleData;
            }
        }
    }
}
