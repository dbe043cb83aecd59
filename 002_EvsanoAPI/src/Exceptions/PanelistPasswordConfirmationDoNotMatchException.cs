/*
 * Carries no data; Message always returns the fixed PasswordConfirmationDoNotMatch resource
 * string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistPasswordConfirmationDoNotMatchException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PasswordConfirmationDoNotMatch;
            }
        }
    }
}
