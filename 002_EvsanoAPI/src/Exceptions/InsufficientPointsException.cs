/*
 * Carries no data; Message always returns the fixed InsufficientPoints resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InsufficientPointsException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.InsufficientPoints;
            }
        }
    }
}
