using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if a date is in the past.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class PastDateValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PastDateValidationAttribute"/> class.
        /// </summary>
        public PastDateValidationAttribute() : base("The field {0} must be a past date.")
        {
        }
        
        /// <summary>
        /// Validates the specified value with respect to the current validation attribute.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <param name="validationContext"></param>
        /// <returns>True if the value is valid; otherwise, false.</returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Values that are not a DateTime, including null, pass unchecked.
            if (value is DateTime)
            {
                //if date is `> UtcNow` then it's not past date and return error
                var dateTime = (DateTime)value;
                // The comparison is against UtcNow whatever the value's Kind. A local time is
                // therefore judged as if it were UTC, and a value equal to now still passes.
                if (dateTime > DateTime.UtcNow)
                {
                    return new ValidationResult(string.Format(this.ErrorMessageString, validationContext.DisplayName));
                }
            }

            return ValidationResult.Success;
        }
    }
}
