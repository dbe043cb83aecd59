using Evsano.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace Evsano.WebAPI.Attributes
{
    /// <summary>
    /// Checks if a string is a valid time zone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class TimeZoneValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Shared by every instance and loaded on first use. It holds a lazy query over the table,
        /// so each Contains call walks the rows again, and changes to the time zones after that
        /// load are not seen.
        /// </summary>
        private static IEnumerable<string> timeZones;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeZoneValidationAttribute"/> class.
        /// </summary>
        public TimeZoneValidationAttribute() : base("The field {0} must be a valid time zone.")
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
            // Two threads may both find the field null and both load it; the later assignment
            // wins, and both results are equivalent.
            if (timeZones == null)
                timeZones = DataContext.System.GetTimeZones().AsEnumerable().Select(row => row.Field<string>("Id"));

            string timeZone = value as string;
            // Null and empty strings pass, so the field is optional. Any other string must exactly
            // match a time zone Id, with case significant.
            if (timeZone != null && !string.IsNullOrEmpty(timeZone))
            {
                if (!timeZones.Contains(timeZone))
                {
                    return new ValidationResult(string.Format(this.ErrorMessageString, validationContext.DisplayName));
                }
            }

            return ValidationResult.Success;
        }
    }
}
