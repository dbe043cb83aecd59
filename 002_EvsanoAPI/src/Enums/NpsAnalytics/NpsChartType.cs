/*
 * NPS chart kinds numbered from 1, so 0 names no member.
 */
namespace Evsano.API.Enums.NpsAnalytics
{
    public enum NpsChartType
    {
        NpsScore = 1,
        NpsDistribution = 2,
        NpsTrend = 3,
    }
}
