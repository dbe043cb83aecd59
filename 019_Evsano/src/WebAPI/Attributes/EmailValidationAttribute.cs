using Evsano.Utilities;
using Validator = Evsano.Utilities.Validator;
using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if a string is a valid email pattern.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class EmailValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailValidationAttribute"/> class.
        /// </summary>
        public EmailValidationAttribute() : base("The field {0} must be a valid email address.")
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
            string email = value as string;
            // Null and empty strings pass, which leaves the field optional. Only a non-empty value
            // must be a valid email address.
            if (email != null && !string.IsNullOrEmpty(email))
            {
                // The second argument passed to ValidateEmail is false here.
                if (!Validator.ValidateEmail(email, false))
                {
                    return new ValidationResult(string.Format(this.ErrorMessageString, validationContext.DisplayName));
                }
            }

            return ValidationResult.Success;
        }
    }
}
