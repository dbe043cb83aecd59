/*
 * Stores the failing expression; the message goes to the base constructor.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidFilterExpressionException : ApplicationException
    {
        public string Expression { get; private set; }

        public InvalidFilterExpressionException(string expression, string message, Exception innerException) : base(message)
        {
            this.Expression = expression;
            this.InnerException = innerException;
        }

        /// <summary>
        /// Declared with new, so when the exception is read through an Exception reference, the
        /// base InnerException is returned instead of this value.
        /// </summary>
        public new Exception InnerException { get; private set; }
    }
}
