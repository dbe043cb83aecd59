/*
 * Sentiment kinds from 1; lowercase mixed and neutral are aliases sharing Mixed's and Neutral's
 * values, so ToString of 4 may yield either name.
 */
namespace Evsano.API.Enums.AdvancedAnalytics
{
    public enum SentimentType
    {
        Positive = 1,
        Neutral = 2,
        Negative = 3,
        Mixed = 4,
        mixed = Mixed,
        neutral = Neutral,
    }
}
