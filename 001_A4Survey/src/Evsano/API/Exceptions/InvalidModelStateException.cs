using System;
using System.Linq;
using System.Web.Mvc;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// Exception for invalid model state errors
    /// </summary>
    public class InvalidModelStateException : ApplicationException
    {
        /// <summary>
        /// Error message for exception
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Builds Model State errors to specified property
        /// </summary>
        /// <param name="modelState"></param>
        public InvalidModelStateException(ModelStateDictionary modelState)
        {
            // Only keys with at least one error are kept; each becomes "Key: message", with
            // multiple messages joined by newlines.
            var errors = modelState
                .Select(p => new
                {
                    Key = p.Key,
                    Errors = p.Value.Errors.Select(e => e.ErrorMessage)
                })
                .Where(e => e.Errors.Any())
                .Select(e => $"{e.Key}: {string.Join("\n", e.Errors)}");

            this.ErrorMessage = string.Join("\n", errors);
        }

        public override string Message
        {
            get
            {
                // Message returns the joined model state errors instead of the base exception
                // text.
                return this.ErrorMessage;
            }
        }

    }
}
