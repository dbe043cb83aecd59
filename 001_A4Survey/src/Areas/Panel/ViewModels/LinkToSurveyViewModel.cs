/*
 * Holds the settings for linking a sample to a destination survey. The standard required check on
 * the destination name is paired with a rule in Validate that ties the PIN source to the PIN mode.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class LinkToSurveyViewModel : IValidatableObject
    {
        /// <summary>
        /// New links transfer panelist data and generate PINs automatically by default.
        /// </summary>
        public LinkToSurveyViewModel()
        {
            PanelistDataTransfer = true;
            AutoGeneratePIN = true;
        }

        public int SampleId { get; set; }

        public int SourceSurveyId { get; set; }

        public string SourceSurveyName { get; set; }

        public int DestinationSurveyId { get; set; }

        [Required]
        public string DestinationSurveyName { get; set; }

        public bool PanelistDataTransfer { get; set; }

        public bool SurveyDataCopy { get; set; }

        public bool AutoGeneratePIN { get; set; }

        public string PinSourceName { get; set; }

        public string PinSourceValue { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (!AutoGeneratePIN && string.IsNullOrEmpty(PinSourceName))
            {
                yield return new ValidationResult(Resources.ErrorMessages.RequiredField, new[] { "PinSourceName" });
            }
        }
    }
}
