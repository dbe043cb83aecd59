using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if a date is an upcoming date.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class UpcomingDateValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpcomingDateValidationAttribute"/> class.
        /// </summary>
        public UpcomingDateValidationAttribute() : base("The field {0} must be an upcoming date.")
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
            if (value is DateTime)
            {
                //if date is less than 1 minute ago, then it's not upcomming date and return error
                var dateTime = (DateTime)value;
                // Uses local time, unlike PastDateValidation, and allows one minute of slack.
                // Example: at 10:00 local, 09:59:30 passes and 09:58:59 fails.
                if (dateTime < DateTime.Now.AddMinutes(-1))
                {
                    return new ValidationResult(string.Format(this.ErrorMessageString, validationContext.DisplayName));
                }
            }

            return ValidationResult.Success;
        }
    }
}
