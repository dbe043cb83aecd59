/*
 * Exception subclass for invalid email addresses; its two constructors only pass their arguments
 * to Exception.
 */
namespace Torrira.EmailManagement.Business.Exceptions
{
    using System;

    public class InvalidEmailAddress : Exception
    {
        public InvalidEmailAddress(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying cause in InnerException.
        /// </summary>
        public InvalidEmailAddress(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
