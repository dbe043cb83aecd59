/*
 * Carries the survey and the two required texts for creating a new distribution.
 */
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class NewDistributionModel
    {
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }

        [Required]
        public string Name { get; set; }
        [Required]
        public string SocialMediaTitle { get; set; }
    }
}
