/*
 * Carries no data; Message always returns the fixed DuplicatedName resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DuplicatedNameException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.DuplicatedName;
            }
        }
    }
}
