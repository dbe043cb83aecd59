using Evsano.API.Survey;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class EmailIDistributionStatusModel
    {
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }
        public EmailDistributionDTO EmailDistribution { get; set; }
        public bool CanReadPII { get; set; }
    }
}
