/*
 * Carries no data; Message always returns the fixed InvalidDomain resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidDomainException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.InvalidDomain;
            }
        }
    }
}
