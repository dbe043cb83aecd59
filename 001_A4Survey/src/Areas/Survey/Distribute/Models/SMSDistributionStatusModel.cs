/*
 * Holds a survey name, one SMS distribution DTO and a PII-read flag, without any ids.
 */
using Evsano.API.Survey;
using System.Web;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class SMSDistributionStatusModel
    {
        public string SurveyName { get; set; }
        public SMSDistributionDTO Distribution { get; set; }
        public bool CanReadPII { get; set; }

    }
}
