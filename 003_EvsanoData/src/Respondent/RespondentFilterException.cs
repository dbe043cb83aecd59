using System;

namespace Evsano.Data.Respondent
{
    /// <summary>
    /// Thrown when a respondent filter cannot be turned into a query, for example when its
    /// equation does not parse; the message is the parser's.
    /// </summary>
    public class RespondentFilterException : ApplicationException
    {
        public RespondentFilterException(string message) : base(message)
        {
        }
    }
}
