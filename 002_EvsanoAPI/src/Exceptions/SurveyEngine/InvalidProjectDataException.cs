/*
 * Exception naming the project whose data could not be used, with an optional chained cause; it
 * reports the InvalidProjectData code and a message ending in the project id.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public class InvalidProjectDataException : SurveyEngineException
    {
        public int ProjectId { get; set; }

        public InvalidProjectDataException(int _projectId, Exception _innerException = null)
            : base(_innerException)
        {
            this.ProjectId = _projectId;
        }

        public override string Message
        {
            get
            {
                // For ProjectId 7 this reads "##ErrorMessage_InvalidProjectDataException##:7".
                return "##ErrorMessage_InvalidProjectDataException##:" + this.ProjectId;
            }
        }

        public override MessageCodeType ErrorMessageCode
        {
            get
            {
                return MessageCodeType.InvalidProjectData;
            }
        }
    }
}
