using Evsano.Utilities;
using Validator = Evsano.Utilities.Validator;
using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if a string is a valid phone number pattern.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class PhoneValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneValidationAttribute"/> class.
        /// </summary>
        public PhoneValidationAttribute() : base("The field {0} must be a valid phone number.")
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
            string phone = value as string;
            // Null and empty strings pass, which leaves the field optional. Only a non-empty value
            // must match the phone pattern.
            if (phone != null && !string.IsNullOrEmpty(phone))
            {
                if (!Validator.ValidatePhone(phone))
                {
                    return new ValidationResult(string.Format(this.ErrorMessageString, validationContext.DisplayName));
                }
            }

            return ValidationResult.Success;
        }
    }
}
