using Evsano.Utilities;
using Validator = Evsano.Utilities.Validator;
using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if an entity name is a reserved name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class ReservedNamesValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReservedNamesValidationAttribute"/> class.
        /// </summary>
        public ReservedNamesValidationAttribute() : base("The name {0} is a reserved name and cannot be changed.")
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
            // Convert.ToString maps null to an empty string before the reserved-name check.
            string name = Convert.ToString(value);
            if (Validator.IsDirectoryServerReservedName(name))
            {
                // The message contains the rejected name, not the field's display name.
                return new ValidationResult(string.Format(this.ErrorMessageString, name));
            }

            return ValidationResult.Success;
        }
    }
}
