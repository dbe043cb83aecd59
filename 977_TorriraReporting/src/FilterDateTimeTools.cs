/*
 * Turns the last-call date filter of a report request into a concrete start and end DateTime.
 * GetRange branches on the filter type. Custom builds both bounds from the request's split date
 * and time entries, while CurrentDay, CurrentWeek and CurrentMonth start from the current local
 * day, week or month and let the entries adjust only the time of day. Entries flagged isStartDate
 * act on the start bound and all others act on the end bound. Any other filter type leaves both
 * bounds at DateTime.MinValue.
 */
using System;

namespace Torrira.Reporting
{
    [Serializable()]
    public class FilterDateTimeTools
    {
        public static FilterDateTimeRange GetRange(Torrira.Reporting.GenericReportRequest.xml.Report _config)
        {
            FilterDateTimeRange resultRange = new FilterDateTimeRange();

            if (_config.CaseFilter.LastCallFilter.dateFilterType == Torrira.Reporting.GenericReportRequest.xml.dateFilterType.Custom)
            {
                // en-CA is used for both date and time text, so parsing does not depend on the
                // culture of the running thread.
                System.Globalization.CultureInfo cultureProvider = new System.Globalization.CultureInfo("en-CA");

                foreach (Torrira.Reporting.GenericReportRequest.xml.SplitDateFilter sdf in _config.CaseFilter.LastCallFilter.DateFilterCollection)
                {
                    if (sdf.isStartDate)
                    {
                        // A date sets the bound to midnight of that day and drops any time the
                        // date text carried. A later start entry with a date overwrites an earlier
                        // one.
                        if (sdf.SplitDateTime.date.Length > 0)
                        {
                            DateTime startDate = DateTime.Parse(sdf.SplitDateTime.date, cultureProvider);
                            resultRange.StartDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0, 0);
                        }
                        // The time is added to the current bound rather than replacing its time of
                        // day. A time with no date therefore lands on the day of
                        // DateTime.MinValue, and two time entries for one bound add up. Only the
                        // hour, minute and second of the parsed value are used.
                        if (sdf.SplitDateTime.time.Length > 0)
                        {
                            DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                            resultRange.StartDate = resultRange.StartDate.AddHours(compareBTS.Hour);
                            resultRange.StartDate = resultRange.StartDate.AddMinutes(compareBTS.Minute);
                            resultRange.StartDate = resultRange.StartDate.AddSeconds(compareBTS.Second);
                        }
                    }
                    else
                    {
                        // End entries follow the same rules as start entries: the date sets
                        // midnight, then the time is added.
                        if (sdf.SplitDateTime.date.Length > 0)
                        {
                            DateTime endDate = DateTime.Parse(sdf.SplitDateTime.date, cultureProvider);
                            resultRange.EndDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0, 0);
                        }
                        if (sdf.SplitDateTime.time.Length > 0)
                        {
                            DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                            resultRange.EndDate = resultRange.EndDate.AddHours(compareBTS.Hour);
                            resultRange.EndDate = resultRange.EndDate.AddMinutes(compareBTS.Minute);
                            resultRange.EndDate = resultRange.EndDate.AddSeconds(compareBTS.Second);
                        }
                    }
                }
            }
            else
                if (_config.CaseFilter.LastCallFilter.dateFilterType == Torrira.Reporting.GenericReportRequest.xml.dateFilterType.CurrentDay)
                {
                    // The day runs from 00:00:00 to 23:59:59 of the current local date; date text
                    // in the entries is not read in this branch.
                    DateTime today = DateTime.Now;
                    resultRange.StartDate = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
                    resultRange.EndDate = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);

                    System.Globalization.CultureInfo cultureProvider = new System.Globalization.CultureInfo("en-CA");

                    foreach (Torrira.Reporting.GenericReportRequest.xml.SplitDateFilter sdf in _config.CaseFilter.LastCallFilter.DateFilterCollection)
                    {
                        if (sdf.isStartDate)
                        {
                            if (sdf.SplitDateTime.time.Length > 0)
                            {
                                // The start is at midnight, so adding the parsed hour, minute and
                                // second sets that time of day.
                                DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                                resultRange.StartDate = resultRange.StartDate.AddHours(compareBTS.Hour);
                                resultRange.StartDate = resultRange.StartDate.AddMinutes(compareBTS.Minute);
                                resultRange.StartDate = resultRange.StartDate.AddSeconds(compareBTS.Second);
                            }
                        }
                        else
                            if (sdf.SplitDateTime.time.Length > 0)
                            {
                                // The end starts at 23:59:59, so offsets of (hour - 23), (minute -
                                // 59) and (second - 59) move it to the given time on the same day.
                                // For 17:30:00 these are -6 h, -29 min and -59 s, which gives
                                // 17:30:00.
                                DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                                resultRange.EndDate = resultRange.EndDate.AddHours(compareBTS.Hour - 23);
                                resultRange.EndDate = resultRange.EndDate.AddMinutes(compareBTS.Minute - 59);
                                resultRange.EndDate = resultRange.EndDate.AddSeconds(compareBTS.Second - 59);
                            }
                    }
                }
                else
                    if (_config.CaseFilter.LastCallFilter.dateFilterType == Torrira.Reporting.GenericReportRequest.xml.dateFilterType.CurrentWeek)
                    {
                        DateTime today = DateTime.Now;
                        DateTime monday = today;
                        if (monday.DayOfWeek != DayOfWeek.Monday)
                        {
                            // DayOfWeek runs from Sunday = 0 to Saturday = 6, and this expression
                            // reduces to 1 - day, the offset back to Monday. On Wednesday (3) it
                            // is 3 - 4 - 1 = -2.
                            int delay = (int)today.DayOfWeek - ((int)today.DayOfWeek - 1) * 2 - 1;
                            // For Sunday the formula gives +1, the next Monday, so it is
                            // overridden to -6 to reach the Monday before.
                            if (today.DayOfWeek == DayOfWeek.Sunday) delay = -6;
                            monday = today.AddDays(delay);
                        }
                        // The week runs from Monday 00:00:00 through Sunday 23:59:59.
                        DateTime sunday = monday.AddDays(6);

                        resultRange.StartDate = new DateTime(monday.Year, monday.Month, monday.Day, 0, 0, 0);
                        resultRange.EndDate = new DateTime(sunday.Year, sunday.Month, sunday.Day, 23, 59, 59);

                        System.Globalization.CultureInfo cultureProvider = new System.Globalization.CultureInfo("en-CA");

                        // Time entries adjust the start and end exactly as in the current-day
                        // branch, and date text is ignored.
                        foreach (Torrira.Reporting.GenericReportRequest.xml.SplitDateFilter sdf in _config.CaseFilter.LastCallFilter.DateFilterCollection)
                        {
                            if (sdf.isStartDate)
                            {
                                if (sdf.SplitDateTime.time.Length > 0)
                                {
                                    DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                                    resultRange.StartDate = resultRange.StartDate.AddHours(compareBTS.Hour);
                                    resultRange.StartDate = resultRange.StartDate.AddMinutes(compareBTS.Minute);
                                    resultRange.StartDate = resultRange.StartDate.AddSeconds(compareBTS.Second);
                                }
                            }
                            else
                                if (sdf.SplitDateTime.time.Length > 0)
                                {
                                    DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                                    resultRange.EndDate = resultRange.EndDate.AddHours(compareBTS.Hour - 23);
                                    resultRange.EndDate = resultRange.EndDate.AddMinutes(compareBTS.Minute - 59);
                                    resultRange.EndDate = resultRange.EndDate.AddSeconds(compareBTS.Second - 59);
                                }
                        }
                    }
                    else
                        if (_config.CaseFilter.LastCallFilter.dateFilterType == Torrira.Reporting.GenericReportRequest.xml.dateFilterType.CurrentMonth)
                        {
                            DateTime today = DateTime.Now;
                            DateTime firstDayOfTheMonth = new DateTime(today.Year, today.Month, 1, 0, 0, 0, 0);
                            // One second before the first day of the next month is 23:59:59 on the
                            // last day, whatever the month's length; for a 30-day month that is
                            // the 30th.
                            DateTime lastDayOfTheMonth = firstDayOfTheMonth.AddMonths(1).AddSeconds(-1);

                            resultRange.StartDate = firstDayOfTheMonth;
                            resultRange.EndDate = lastDayOfTheMonth;

                            System.Globalization.CultureInfo cultureProvider = new System.Globalization.CultureInfo("en-CA");

                            foreach (Torrira.Reporting.GenericReportRequest.xml.SplitDateFilter sdf in _config.CaseFilter.LastCallFilter.DateFilterCollection)
                            {
                                if (sdf.isStartDate)
                                {
                                    if (sdf.SplitDateTime.time.Length > 0)
                                    {
                                        DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                                        resultRange.StartDate = resultRange.StartDate.AddHours(compareBTS.Hour);
                                        resultRange.StartDate = resultRange.StartDate.AddMinutes(compareBTS.Minute);
                                        resultRange.StartDate = resultRange.StartDate.AddSeconds(compareBTS.Second);
                                    }
                                }
                                else
                                    if (sdf.SplitDateTime.time.Length > 0)
                                    {
                                        // The same end-time offsets as in the current-day branch
                                        // apply, on the last day of the month.
                                        DateTime compareBTS = DateTime.Parse(sdf.SplitDateTime.time, cultureProvider);
                                        resultRange.EndDate = resultRange.EndDate.AddHours(compareBTS.Hour - 23);
                                        resultRange.EndDate = resultRange.EndDate.AddMinutes(compareBTS.Minute - 59);
                                        resultRange.EndDate = resultRange.EndDate.AddSeconds(compareBTS.Second - 59);
                                    }
                            }
                        }
            // For filter types with no branch above, both bounds are still DateTime.MinValue.
            return resultRange;
        }
    }
}
