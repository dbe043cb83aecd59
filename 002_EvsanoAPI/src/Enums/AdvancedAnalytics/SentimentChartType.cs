/*
 * Sentiment chart kinds numbered from 1, so 0 names no member.
 */
namespace Evsano.API.Enums.AdvancedAnalytics
{
    public enum SentimentChartType
    {
        SentimentPerformance = 1,
        WordCloud = 2,
        SentimentTrend = 3
    }
}
