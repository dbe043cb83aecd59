using Evsano.Data;
using System;

using System.ComponentModel.DataAnnotations;
using System.Web.Http;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if the Email Template Id exists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class EmailTemplateExistsValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailTemplateExistsValidationAttribute"/> class.
        /// </summary>
        public EmailTemplateExistsValidationAttribute() : base("The field {0} must be an existing email template Id.")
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
            // Only int values are checked; null or any other type passes, so a Required attribute
            // is needed to force a value.
            if (value is Int32)
            {
                int emailTemplateId = (int)value;

                if (!DataContext.Current.Distribute.EmailTemplateExist(emailTemplateId))
                {
                    // The message names the field by its display name, not by the rejected id.
                    return new ValidationResult(string.Format(this.ErrorMessageString, validationContext.DisplayName));
                }
            }

            return ValidationResult.Success;
        }
    }
}
