using Evsano.Utilities;
using Validator = Evsano.Utilities.Validator;
using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if an entity name contains an invalid character.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class InvalidCharacterValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCharacterValidationAttribute"/> class.
        /// </summary>
        public InvalidCharacterValidationAttribute() : base("The name {0} contains an invalid character.")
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
            // Convert.ToString turns null into an empty string, so HasInvalidCharacter is always
            // called with a non-null string.
            string name = Convert.ToString(value);
            if (Validator.HasInvalidCharacter(name))
            {
                // Unlike most validators here, the message contains the rejected value itself
                // rather than the field's display name.
                return new ValidationResult(string.Format(this.ErrorMessageString, name));
            }

            return ValidationResult.Success;
        }
    }
}
