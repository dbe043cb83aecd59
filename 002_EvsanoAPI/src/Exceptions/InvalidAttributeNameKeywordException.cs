/*
 * Carries no data; Message always returns the fixed InvalidAttributeNameKeyword resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidAttributeNameKeywordException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.InvalidAttributeNameKeyword;
            }
        }
    }
}
