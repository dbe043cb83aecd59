/*
 * Stores one user's visibility setting for text analysis on a given survey variable.
 */
namespace Evsano.API.DTO.SentimentAnalysis
{
    public class TextAnalysisConfiguration
    {
        public int ConfigurationId { get; set; }
        public bool IsVisible { get; set; }
        public int UserId { get; set; }
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
    }
}
