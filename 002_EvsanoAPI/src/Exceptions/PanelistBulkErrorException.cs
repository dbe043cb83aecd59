/*
 * Carries no data; Message always returns the fixed PanelistBulkError resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistBulkErrorException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PanelistBulkError;
            }
        }
    }
}
