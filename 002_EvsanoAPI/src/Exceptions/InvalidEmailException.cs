/*
 * Carries no data; Message always returns the fixed InvalidEmail resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidEmailException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.InvalidEmail;
            }
        }
    }
}
