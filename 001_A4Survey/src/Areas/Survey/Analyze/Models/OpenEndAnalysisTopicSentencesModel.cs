/*
 * Names a survey by integer id, with a variable and topic as strings.
 */
namespace A4Survey.Areas.Survey.Analyze.Models
{
    public class OpenEndAnalysisTopicSentencesModel
    {
        public int SurveyId { get; set; }
        public string Variable { get; set; }
        public string Topic { get; set; }
    }
}
