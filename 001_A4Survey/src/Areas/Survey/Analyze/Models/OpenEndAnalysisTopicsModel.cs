/*
 * Pairs a survey id with a sentence id, both non-nullable integers.
 */
namespace A4Survey.Areas.Survey.Analyze.Models
{
    public class OpenEndAnalysisTopicsModel
    {
        public int SurveyId { get; set; }
        public int SentenceId { get; set; }
    }
}
