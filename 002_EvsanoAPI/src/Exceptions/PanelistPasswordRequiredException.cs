/*
 * Carries no data; Message always returns the fixed PasswordRequired resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistPasswordRequiredException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PasswordRequired;
            }
        }
    }
}
