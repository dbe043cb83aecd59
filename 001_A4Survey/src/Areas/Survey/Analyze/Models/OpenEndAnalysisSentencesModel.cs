/*
 * Pairs an integer survey id with an integer document id.
 */
namespace A4Survey.Areas.Survey.Analyze.Models
{
    public class OpenEndAnalysisSentencesModel
    {
        public int SurveyId { get; set; }
        public int DocumentId { get; set; }
    }
}
