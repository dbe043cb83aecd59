using System;
using Evsano.API.Enums;

namespace Evsano.API.Exceptions.SurveyEngine
{
    /// <summary>
    /// An execute-SQL action failed: its connection information could not be had or opened, or its
    /// query failed. Shown to the respondent as a failed action.
    /// </summary>
    public class ExecuteSQLActionException : SurveyEngineException
    {
        public enum ExceptionReason
        {
            UnableToRetrieveConnectionInformation,
            QueryExecutionFailed
        }

        public ExceptionReason Reason { get; private set; }

        public ExecuteSQLActionException(ExceptionReason reason, Exception innerException) : base(innerException)
        {
            Reason = reason;
        }

        public override MessageCodeType ErrorMessageCode
        {
            get { return MessageCodeType.ActionExecutionFailed; }
        }
    }
}
