/*
 * Boolean switches for extra export output: age and label conversion, days since completion, last
 * email, last activity and last sampling, and counts of samples, completed surveys,
 * participations, emails and SMS sent.
 */
namespace Evsano.API.DTO.Panel
{
    public class AdditionalExportOptions
    {
        public bool ConvertToAge { get; set; }

        public bool ConvertToLabels { get; set; }

        public bool DaysSinceCompletion { get; set; }

        public bool DaysSinceLastEmail { get; set; }

        public bool DaysSinceLastActivity { get; set; }

        public bool DaysSinceLastSampled { get; set; }

        public bool NumberOfSamples { get; set; }

        public bool NumberOfCompletedSurveys { get; set; }

        public bool NumberOfParticipations { get; set; }

        public bool NumberOfEmailsSent { get; set; }

        public bool NumberOfSmsSent { get; set; }
    }
}
