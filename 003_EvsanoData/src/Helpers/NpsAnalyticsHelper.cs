/*
 * Shapes NPS statistics into chart data: a score summary with one item per category, a 0–10
 * distribution with each bar colored and labelled by category, and a date trend. The trend path
 * first collapses raw response rows into per-day or per-month counts for each response value. It
 * then groups those counts by period and tallies totals, promoters and detractors to get each
 * period's score. Category labels come from the Labels resource by enum name and colors from the
 * three constants, so each category keeps the same label and color in every output.
 */
using Evsano.API;
using Evsano.API.DTO.NpsAnalytics;
using Evsano.API.Enums.NpsAnalytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Evsano.Data.Helpers
{
    public class NpsAnalyticsHelper
    {
        /// <summary>
        /// Each category keeps one color across the summary and distribution charts, so changing a
        /// constant here changes both charts.
        /// </summary>
        private const string PromotersColorCode = "#43B17B";
        private const string DetractorsColorCode = "#E94444";
        private const string PassivesColorCode = "#33B6F0";

        /// <summary>
        /// npsStats must not be null. Score and Total are taken as NpsStatistics computes them. The
        /// items always come in the order Promoters, Passives, Detractors.
        /// </summary>
        public static NpsScoreData GetNpsScoreData(NpsStatistics npsStats)
        {
            return new NpsScoreData
            {
                NpsScore = npsStats.Score,
                TotalResponses = npsStats.Total,
                NpsScoreItemsList = new List<NpsScoreItem>
                {
                    new NpsScoreItem
                    {
                        Category = Resources.Labels.ResourceManager.GetString(NpsCategory.Promoters.ToString()),
                        Value = npsStats.TotalPromoters,
                        Color = PromotersColorCode
                    },
                    new NpsScoreItem
                    {
                        Category = Resources.Labels.ResourceManager.GetString(NpsCategory.Passives.ToString()),
                        Value = npsStats.TotalPassives,
                        Color = PassivesColorCode
                    },
                    new NpsScoreItem
                    {
                        Category = Resources.Labels.ResourceManager.GetString(NpsCategory.Detractors.ToString()),
                        Value = npsStats.TotalDetractors,
                        Color = DetractorsColorCode
                    }
                }
            };

        }

        /// <summary>
        /// Mutates each entry in place and returns a new list holding the same objects in input
        /// order. Labels 0–6 are detractors, 7–8 passives and 9–10 promoters. Any other label, such
        /// as -1 or 11, is also treated as a detractor.
        /// </summary>
        public static List<NpsDistributionData> ConstructNpsDistributionData(List<NpsDistributionData> distributionChartList)
        {
            List<NpsDistributionData> result = new List<NpsDistributionData>();
            foreach (var entry in distributionChartList)
            {
                switch (entry.Label)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        entry.Color = DetractorsColorCode;
                        entry.Type = Resources.Labels.ResourceManager.GetString(NpsCategory.Detractors.ToString());
                        break;
                    case 7:
                    case 8:
                        entry.Color = PassivesColorCode;
                        entry.Type = Resources.Labels.ResourceManager.GetString(NpsCategory.Passives.ToString());
                        break;
                    case 9:
                    case 10:
                        entry.Color = PromotersColorCode;
                        entry.Type = Resources.Labels.ResourceManager.GetString(NpsCategory.Promoters.ToString());
                        break;
                    default:
                        entry.Color = DetractorsColorCode;
                        entry.Type = Resources.Labels.ResourceManager.GetString(NpsCategory.Detractors.ToString());
                        break;
                }
                
                result.Add(entry);
            }
            return result;
        }
        public static NpsTrendData GetNpsTrendData(List<NPSTrendDateWiseData> trendDateWiseDatas, int promotersDecidingNum, int detractorsDecidingNum,int frequencyOption)
        {
            // Yields one row per period and response value, already sorted by date. GroupBy keeps
            // the order in which keys first appear, so the trend items come out chronologically.
            var trendActiviyWiseData = GetNpsTrendActivityWiseData(trendDateWiseDatas , frequencyOption);
            List<NpsTrendItem> result = new List<NpsTrendItem>();
            foreach (var item in trendActiviyWiseData.GroupBy(n => (n.Year, n.Month, n.Day)))
            {
                // Total sums every row with a count. Promoters are rows at or above
                // promotersDecidingNum, and detractors are rows at or below detractorsDecidingNum.
                // With 9 and 6, responses 7 and 8 count only toward Total. Rows with no
                // ResponseContent add to Total but to neither category.
                var total = new NpsStatistics
                {
                    Total = item.Where(r => r.ResponseCount.HasValue).Sum(i => i.ResponseCount.Value),
                    TotalPromoters = item.Where(i => i.ResponseContent.HasValue && i.ResponseContent.Value >= promotersDecidingNum).Sum(p => p.ResponseCount.Value),
                    TotalDetractors = item.Where(i => i.ResponseContent.HasValue && i.ResponseContent.Value <= detractorsDecidingNum).Sum(p => p.ResponseCount.Value),
                };
                result.Add(new NpsTrendItem
                {
                    Date = new DateTime(item.Key.Year, item.Key.Month, item.Key.Day).ToString("yyyy-MM-dd"),
                    NpsScore = total.Score,
                    ResponsesCount = total.Total
                });
            }
            return new NpsTrendData()
            {
                NpsTrendItemList = result
            };
        }
        /// <summary>
        /// frequencyOption 1 groups by calendar day and 2 by calendar month. Any other value
        /// returns an empty list, which gives an empty trend. Rows whose LastActivityDate equals
        /// DateTime.MinValue are dropped before grouping.
        /// </summary>
        private static List<NpsTrendRawData> GetNpsTrendActivityWiseData(List<NPSTrendDateWiseData> trendDateWiseDatas , int frequencyOption)
        {
            List<NpsTrendRawData> finalResult = new List<NpsTrendRawData>();
            if(frequencyOption == 1)
            {
                finalResult = trendDateWiseDatas
                        .Where(row => row.LastActivityDate != DateTime.MinValue)
                        .GroupBy(row => new
                        {
                            row.LastActivityDate.Year,
                            row.LastActivityDate.Month,
                            row.LastActivityDate.Day,
                            row.ResponseContent
                        })
                        .OrderBy(n => n.Key.Year)
                        .ThenBy(n => n.Key.Month)
                        .ThenBy(n => n.Key.Day)
                        .Select(grouped => new NpsTrendRawData
                        {
                            Year = grouped.Key.Year,
                            Month = grouped.Key.Month,
                            Day = grouped.Key.Day,
                            ResponseContent = grouped.Key.ResponseContent,
                            ResponseCount = grouped.Count()
                        })
                        .ToList();
            }
            else if(frequencyOption == 2)
            {
                // For example, two rows on the 5th and 20th of one month, both with value 9,
                // become one row with Day 1, ResponseContent 9 and ResponseCount 2.
                finalResult = trendDateWiseDatas
                        .Where(row => row.LastActivityDate != DateTime.MinValue)
                        .GroupBy(row => new
                        {
                            row.LastActivityDate.Year,
                            row.LastActivityDate.Month,
                            row.ResponseContent
                        })
                        .OrderBy(n => n.Key.Year)
                        .ThenBy(n => n.Key.Month)
                        .Select(grouped => new NpsTrendRawData
                        {
                            Year = grouped.Key.Year,
                            Month = grouped.Key.Month,
                            Day = 1,
                            ResponseContent = grouped.Key.ResponseContent,
                            ResponseCount = grouped.Count()
                        })
                        .ToList();
            }
            return finalResult;
        }
    }
}
