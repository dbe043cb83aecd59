/*
 * Carries no data; Message always returns the fixed InvalidAttributeNameSyntax resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidAttributeNameSyntaxException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.InvalidAttributeNameSyntax;
            }
        }
    }
}
