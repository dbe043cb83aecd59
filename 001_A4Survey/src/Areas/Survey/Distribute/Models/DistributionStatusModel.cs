/*
 * Page model pairing one distribution of a survey with its summary DTO and a flag for reading
 * personally identifiable data.
 */
using Evsano.API.Survey;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class DistributionStatusModel
    {
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }
        public int DistributionId { get; set; }
        public DistributionSummaryDTO Summary { get; set; }
        public bool CanReadPII { get; set; }
    }
}
