/*
 * Form input for copying distributions from a source survey into a destination survey. The source
 * id, the source name and the distribution ids are marked required.
 */
using A4Survey.ValidationAttributes;
using System.ComponentModel.DataAnnotations;
using Resources;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class CopyDistributionModel
    {
        public int DestinationSurveyId { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public int SourceSurveyId { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string SourceName { get; set; }

        /// <summary>
        /// The ids are kept as one string; this model does not split or parse them.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string DistributionIds { get; set; }
    }
}
