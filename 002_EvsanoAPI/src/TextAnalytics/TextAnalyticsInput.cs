/*
 * Holds one text item, with its id and language, for analysis.
 */
namespace Evsano.API.TextAnalytics
{
    public class TextAnalyticsInput
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Language { get; set; }

    }
}
