using Evsano.API.WebAPI.Definition.Quotas;
using System;

using System.ComponentModel.DataAnnotations;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if a quota criterion contains a value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class QuotaCriterionValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuotaCriterionValidationAttribute"/> class.
        /// </summary>
        public QuotaCriterionValidationAttribute()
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
            // Convert.ToString maps null to an empty string, so a null criterion and an empty one
            // are treated the same way.
            string criterionValue = Convert.ToString(value);
            if (string.IsNullOrEmpty(criterionValue))
            {
                //When a quota is initially created, it becomes an "Unlimited Quota"
                Quota quota = (Quota)validationContext.ObjectInstance;
                // An empty criterion is accepted only for a new quota, where both Id and StratumId
                // are 0; every existing quota must have a value.
                if (quota.Id == 0 && quota.StratumId == 0) return ValidationResult.Success;
                return new ValidationResult("The criterion value is empty.");
            }

            return ValidationResult.Success;
        }
    }
}
