/*
 * Message returns the caller-supplied ErrorMessage verbatim, with no resource lookup. If
 * ErrorMessage is null, Message is null too.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidCriterionException : ApplicationException
    {
        public string ErrorMessage { get; set; }

        public InvalidCriterionException(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public override string Message
        {
            get
            {
                return ErrorMessage;
            }
        }
    }
}
