using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    /// <summary>
    /// Filter within a start date and/or time, and end date and/or time.
    /// </summary>
    [DataContract]
    public class LastActivityFilter : IValidatableObject
    {
        /// <summary>
        /// Use the current date to filter, if set to false the begin and end date must be specified
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Use the current date to filter, if set to false the begin and end date must be specified")]
        public bool UseCurrentDate { get; set; }

        /// <summary>
        /// Start date and/or time.
        /// </summary>
        [DataMember]
        [Description("Start date/time of respondent last activity in UTC")]
        public DateTime? Begin { get; set; }

        /// <summary>
        /// End date and/or time.
        /// </summary>
        [DataMember]
        [Description("End date/time of respondent last activity in UTC")]
        public DateTime? End { get; set; }


        /// <summary>
        /// Perform custom LastActivityFilter ModelState validation.
        /// </summary>
        /// <param name="validationContext"></param>
        /// <returns>IEnumerable of validation results.</returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // With UseCurrentDate true, Begin and End are not checked at all, even when they are
            // supplied.
            if (!UseCurrentDate)
            {
                // Begin and End are checked independently, so a request missing both gets two
                // errors.
                if (!Begin.HasValue)
                {
                    // No member names are passed, so this error attaches to the object rather than
                    // to Begin.
                    yield return new ValidationResult("The field Begin is required for last activity filter with UseCurrentDate set to false.");
                }

                if (!End.HasValue)
                {
                    yield return new ValidationResult("The field End is required for last activity filter with UseCurrentDate set to false.");
                }

                // Compared only when both are set, so a missing date yields just its required
                // error. Equal values pass, so a zero-length range is accepted.
                if (Begin.HasValue && End.HasValue && End < Begin)
                {
                    yield return new ValidationResult("The field End must be later or equal to Begin.");
                }
            }
        }
    }
}
