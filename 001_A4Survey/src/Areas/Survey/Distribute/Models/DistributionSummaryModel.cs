/*
 * Holds a survey name, a distribution summary and a PII-read flag, without any ids.
 */
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class DistributionSummaryModel
    {
        public string SurveyName { get; set; }
        public Evsano.API.Survey.DistributionSummaryDTO Summary { get; set; }
        public bool CanReadPII { get; set; }
    }
}
