/*
 * Builds SQL WHERE fragments for dashboard queries from a FilterAnalytics selection, and fills
 * that selection's date range from a last-activity option. GetFilterString is the entry point. It
 * appends an optional sentiment clause, then a last-activity date range clause, then the
 * response-filter clause, and each starts with " AND " so the result can be appended to an
 * existing condition. The last-activity range comes either from the Today/ThisMonth flags,
 * computed in the caller's time zone, or from explicit FromDate/ToDate values.
 * SetLastActivityDatesValuesBasedOnFilterSelection can preset those values with the same bounds.
 * An empty result means no extra filtering.
 */
using Evsano.API;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.Enums;
using Evsano.Data.Converters;
using System;
using System.Collections.Generic;
using Torrira.Common.Sql;
using Torrira.Common.DateAndTime;


namespace Evsano.Data.Helpers
{
    public static class DashboardFiltersHelper
    {
        /// <summary>
        /// Returns an empty string when filterAnalytics is null. alias prefixes the last-activity
        /// column and is also handed to the response filter converter. useRepostingTablePrefix
        /// chooses which table prefix GetResponseFilterString gives the converter.
        /// </summary>
        public static string GetFilterString(FilterAnalytics filterAnalytics, TimeZoneInfo timeZoneInfo,int surveyId, int clientId, DashboardTypeEnum dashboardType, string alias ="respondent", bool useRepostingTablePrefix = false)
        {
            var filterString = "";
            if (filterAnalytics != null)
            {
                // The sentiment clause applies only to the Incidents dashboard. Single quotes in
                // the value are doubled so that the value is read as one SQL string literal.
                if(dashboardType == DashboardTypeEnum.Incidents && !string.IsNullOrEmpty(filterAnalytics.SentimentType))
                {
                    filterString += $" AND CAST([SentimentAnalytics] AS NVARCHAR(MAX)) = '{filterAnalytics.SentimentType.Replace("'", "''")}' ";
                }
                // LastActivityHasValue is true only when FilterSettings is non-null, so the range
                // builder never falls back to its default DateTime values on this path.
                if (LastActivityHasValue(filterAnalytics))
                {
                    var lastActivityFilterString = GetLastActivityDatesQueryBasedOnFilterSelection(filterAnalytics, $"{alias}.[ResLastCallDate]", timeZoneInfo);
                    // A blank range condition adds nothing, so no bare AND is appended.
                    if(!string.IsNullOrWhiteSpace(lastActivityFilterString)) {
                        filterString += $" AND {lastActivityFilterString}";
                    }
                }

                filterString += GetResponseFilterString(filterAnalytics, surveyId, alias, timeZoneInfo, clientId, useRepostingTablePrefix);
            }
            return filterString;
        }
        /// <summary>
        /// Prefers the structured ResponseFilterDTO when it has at least one condition. Otherwise
        /// it falls back to the JSON in FilterSettings.ResponseFilter, so a DTO with zero
        /// conditions still lets the JSON filter apply. A blank converter result yields an empty
        /// string rather than " AND ".
        /// </summary>
        private static string GetResponseFilterString(FilterAnalytics filterAnalytics, int surveyId, string tableAlias, TimeZoneInfo timeZoneInfo, int clientId, bool useResportingDB = false)
        {
            if (filterAnalytics != null)
            {
                if (filterAnalytics.ResponseFilterDTO != null && filterAnalytics.ResponseFilterDTO.ResponsesFilter != null && filterAnalytics.ResponseFilterDTO.ResponsesFilter.Conditions.Count > 0)
                {

                    // With useResportingDB set, the converter receives the literal token
                    // #ReportingTablePrefix#. Otherwise it receives a schema prefix built from the
                    // ids: for example, clientId 7 and surveyId 42 give [Survey_7_42].
                    var reportingTablePrexix = useResportingDB ? "#ReportingTablePrefix#" : "[Survey_" + clientId + "_" + surveyId + "].";
                    var responseFilterString = AnalyzeFilterConverter.ToSql(filterAnalytics.ResponseFilterDTO, tableAlias, reportingTablePrexix, false, timeZoneInfo);
                    if (!string.IsNullOrWhiteSpace(responseFilterString))
                    {
                        return " AND " + responseFilterString;
                    }
                }
                else if (filterAnalytics.FilterSettings != null && !string.IsNullOrEmpty(filterAnalytics.FilterSettings.ResponseFilter))
                {
                    var filterDTO = AdvancedAnalyticsHelper.ConvertJSONToResponseFilter(filterAnalytics.FilterSettings.ResponseFilter);
                    var reportingTablePrexix = useResportingDB ? "#ReportingTablePrefix#" : "[Survey_" + clientId + "_" + surveyId + "].";
                    var responseFilterString = AnalyzeFilterConverter.ToSql(filterDTO, tableAlias, reportingTablePrexix, false, timeZoneInfo);
                    if (!string.IsNullOrWhiteSpace(responseFilterString))
                    {
                        return " AND " + responseFilterString;
                    }
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// True when the Today or ThisMonth flag is set, or when both FromDate and ToDate are set.
        /// One date alone does not count, and a null FilterSettings yields false even if both dates
        /// are present.
        /// </summary>
        public static bool LastActivityHasValue(FilterAnalytics filterAnalytics)
        {
            if (filterAnalytics?.FilterSettings != null)
            {
                return filterAnalytics.FilterSettings.IsSelectionToday || filterAnalytics.FilterSettings.IsSelectionThisMonth || ((filterAnalytics.FromDate.HasValue && filterAnalytics.ToDate.HasValue));
            }
            return false;
        }
        public static string GetLastActivityDatesQueryBasedOnFilterSelection(FilterAnalytics filterAnalytics, string fieldname, TimeZoneInfo timeZoneInfo)
        {
            DateTime fromDateTime = new DateTime();
            DateTime toDateTime = new DateTime();
            if (filterAnalytics?.FilterSettings != null)
            {
                if (filterAnalytics.FilterSettings.IsSelectionToday || filterAnalytics.FilterSettings.IsSelectionThisMonth)
                {
                    // now is the current time in the given time zone, so "today" and "this month"
                    // follow that zone's calendar rather than UTC.
                    var now = TimeZoneInfoHelper.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo);
                    // For ThisMonth, from is the 1st at 00:00:00 and to is the 1st of the next
                    // month minus one second, which is the last day at 23:59:59. AddMonths rolls
                    // December into January of the next year. For Today, the range is 00:00:00 to
                    // 23:59:59 of the local day.
                    fromDateTime = filterAnalytics.FilterSettings.IsSelectionThisMonth ? new DateTime(now.Year,now.Month,1,0,0,0,0) : new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
                    toDateTime = filterAnalytics.FilterSettings.IsSelectionThisMonth ? new DateTime(now.Year, now.Month, 1, 0, 0, 0, 0).AddMonths(1).AddSeconds(-1) : new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
                }
                else
                {
                    toDateTime = filterAnalytics.ToDate.HasValue ? filterAnalytics.ToDate.GetValueOrDefault() : filterAnalytics.ToDate.Value;
                    fromDateTime = filterAnalytics.FromDate.HasValue ? filterAnalytics.FromDate.GetValueOrDefault() : filterAnalytics.ToDate.Value;

                    DateTime.SpecifyKind(toDateTime, DateTimeKind.Unspecified);
                    DateTime.SpecifyKind(fromDateTime, DateTimeKind.Unspecified);
                }
            }
            var dtr = new DateTimeRange();
            dtr.SetStartDate(fromDateTime);
            dtr.SetStartTime(fromDateTime);
            dtr.SetEndDate(toDateTime);
            dtr.SetEndTime(toDateTime);

            // The offset passed is the zone's offset at the current instant, in minutes; for
            // example, UTC+05:30 gives 330. A range that crosses a daylight-saving change
            // therefore uses today's offset for both ends.
            return Torrira.Common.Sql.Tools.BuildDateRangeSqlCondition(fieldname, dtr, (int)timeZoneInfo.GetUtcOffset(DateTime.UtcNow).TotalMinutes);
        }
        /// <summary>
        /// Writes the bounds into filterAnalytics.FromDate and ToDate. Today and ThisMonth use the
        /// same local-day and local-month bounds as
        /// GetLastActivityDatesQueryBasedOnFilterSelection. Every other option copies fromDate and
        /// toDate as given, nulls included. filterAnalytics must not be null, since it is written
        /// without a check.
        /// </summary>
        public static void SetLastActivityDatesValuesBasedOnFilterSelection(FilterAnalytics filterAnalytics, DateTime? fromDate, DateTime? toDate, OptionLastActivityType activityType, TimeZoneInfo timeZoneInfo)
        {
            var now = TimeZoneInfoHelper.ConvertTimeFromUtc(DateTime.UtcNow, timeZoneInfo);
            switch (activityType)
            {
                case OptionLastActivityType.Today:
                    filterAnalytics.FromDate = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
                    filterAnalytics.ToDate = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
                    break;
                case OptionLastActivityType.ThisMonth:
                    filterAnalytics.FromDate = new DateTime(now.Year, now.Month, 1, 0, 0, 0, 0);
                    filterAnalytics.ToDate = new DateTime(now.Year, now.Month, 1, 0, 0, 0, 0).AddMonths(1).AddSeconds(-1);
                    break;
                default:
                    filterAnalytics.FromDate = fromDate.HasValue ? fromDate.GetValueOrDefault() : (DateTime?)null;
                    filterAnalytics.ToDate = toDate.HasValue ? toDate.GetValueOrDefault() : (DateTime?)null;
                    break;
            }
        }
    }
}
