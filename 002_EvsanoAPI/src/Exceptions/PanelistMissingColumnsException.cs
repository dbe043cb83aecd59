/*
 * Carries no data; Message always returns the fixed PanelistMissingColumns resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistMissingColumnsException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PanelistMissingColumns;
            }
        }
    }
}
