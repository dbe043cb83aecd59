/*
 * Summary statistics of answers: a case count that always has a value, and numeric measures that
 * may be null.
 */
namespace Evsano.API.WebAPI.Definition.Respondent
{
    public class AnswerStatistics
    {
        public int CaseFrequencies { get; set; }

        public double? Mean { get; set; }

        public double? Variance { get; set; }

        public double? StandardDeviation { get; set; }

        public double? MinValue { get; set; }

        public double? MaxValue { get; set; }
    }
}
