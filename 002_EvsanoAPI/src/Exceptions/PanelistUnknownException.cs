/*
 * Carries no data; Message always returns the fixed PanelistUnknown resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistUnknownException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PanelistUnknown;
            }
        }
    }
}
