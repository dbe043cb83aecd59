/*
 * Carries no data; Message always returns the fixed DuplicatePINWarning resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DuplicatePINException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.DuplicatePINWarning;
            }
        }
    }
}
