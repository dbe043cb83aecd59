using System;

using Evsano.API.Schedule;

namespace Evsano.Data.Schedule
{
    /// <summary>
    /// Contains methods that provide additional information about a schedule definition.
    /// </summary>
    public static class ScheduleHelper
    {

        #region Static Methods

        /// <summary>
        /// Gets the date of the first occurrence of the schedule definition.
        /// </summary>
        /// <param name="definition">The schedule definition.</param>
        /// <param name="preventPastOccurence">If the current schedule definition hasn't recurred yet.</param>
        /// <param name="timeZoneInfo">The time zone info.</param>
        /// <param name="useDate">Use the date specified instead of the current date.</param>
        /// <returns>The first occurrence of the schedule definition.</returns>
        public static DateTime? GetInitialOccurence(ScheduleDefinition definition, bool preventPastOccurence = true, TimeZoneInfo timeZoneInfo = null, DateTime? useDate = null)
        {
            return GetInitialOccurence(definition, preventPastOccurence, timeZoneInfo, useDate, TimeProvider.System);
        }
        
        /// <summary>
        /// Gets the date of the first occurrence of the schedule definition.
        /// </summary>
        /// <param name="definition">The schedule definition.</param>
        /// <param name="preventPastOccurence">If the current schedule definition hasn't recurred yet.</param>
        /// <param name="timeZoneInfo">The time zone info.</param>
        /// <param name="useDate">Use the date specified instead of the current date.</param>
        /// <param name="timeProvider">Use the time from provided TimeProvider to set the current UTC date.</param>
        /// <returns>The first occurrence of the schedule definition.</returns>
        public static DateTime? GetInitialOccurence(ScheduleDefinition definition, bool preventPastOccurence, TimeZoneInfo timeZoneInfo, DateTime? useDate, TimeProvider timeProvider)
        {
            DateTime? result = null;

            DateTime? currentUTCDate = useDate != null ? (DateTime?)useDate.Value : timeProvider.GetUtcNow().UtcDateTime;
            TimeSpan timeZoneUTCOffset = GetTimezoneDefaultOffsetForDate(timeZoneInfo, currentUTCDate.Value);

            if (definition.ScheduleType != ScheduleType.Once)
            {
                //Set the DateTimeKind.UTC by default, in case that the StartDate is null
                result = currentUTCDate;

                if (definition.StartDate != null)
                {
                    //Start with the StartDate and set the time from the specified Time property
                    DateTime startDate = definition.StartDate.Value;
                    TimeSpan time = definition.Time != null ? definition.Time.Value : timeProvider.GetUtcNow().UtcDateTime.AddMinutes(2).TimeOfDay;
                    // Builds a DateTime with Kind Unspecified from the start date's calendar day
                    // and the chosen time; a Utc Kind later marks a value that needs no offset
                    // shift.
                    result = new DateTime(startDate.Year, startDate.Month, startDate.Day, time.Hours, time.Minutes, time.Seconds);

                    DateTime? startDateUtc;
                    if (definition.Time == null)
                    {
                        // With no Time the time of day came from the UTC clock plus two minutes,
                        // so the value is already UTC; marking it Utc keeps CheckDateIsInUTC and
                        // the past check below from shifting it again.
                        result = DateTime.SpecifyKind(result.Value, DateTimeKind.Utc);
                        startDateUtc = result.Value;
                    }
                    else
                    {
                        // Only the Hours and Minutes parts of the offset are applied, so the
                        // offset's sign carries into both. Example: offset +02:00 and local 08:00
                        // give 06:00 UTC.
                        startDateUtc = result.Value.AddHours(timeZoneUTCOffset.Hours * -1).AddMinutes(timeZoneUTCOffset.Minutes * -1);
                    }

                    //Don't start on an permanent schedule definition in the past!
                    if (definition.ScheduleType == ScheduleType.Permanent)
                    {
                        // Compares calendar days only, so a start earlier on the same UTC day is
                        // not moved forward here.
                        if (startDateUtc.Value.Year < currentUTCDate.Value.Year || (startDateUtc.Value.Year == currentUTCDate.Value.Year && startDateUtc.Value.DayOfYear < currentUTCDate.Value.DayOfYear))
                        {
                            // Whole days between the start and now, truncated. Example: start on
                            // the 1st at 08:00 and now on the 4th at 10:00 gives 3 days, so the
                            // time of day is kept and the date lands on the 4th.
                            int addDays = (currentUTCDate.Value - startDateUtc.Value).Days;
                            result = result.Value.AddDays(addDays);
                        }
                    }
                }

                if (definition.ScheduleType == ScheduleType.Permanent)
                {
                    //recalculate result calculated in previous if-clause
                    if (preventPastOccurence)
                    {
                        // Only values still in the schedule's local time (Kind not Utc) are
                        // compared with the clock here; a Utc result is left for the final past
                        // check.
                        if (result.Value.Kind != DateTimeKind.Utc)
                        {
                            DateTime resultUTC = result.Value.AddHours(timeZoneUTCOffset.Hours * -1).AddMinutes(timeZoneUTCOffset.Minutes * -1);
                            if (resultUTC < timeProvider.GetUtcNow().UtcDateTime)
                            {
                                // An hourly schedule without a fixed Time moves on by one
                                // interval; every other schedule moves on by one day and keeps its
                                // time of day.
                                if (definition.HourInterval > 0 && definition.Time == null)
                                {
                                    result = result.Value.AddHours(definition.HourInterval);
                                }
                                else
                                {
                                    result = result.Value.AddDays(1);
                                }
                            }
                        }
                    }


                    if (definition.Frequence == ScheduleFrequence.Monthly)
                    {
                        // Moves to next month when the wanted day has already passed in this
                        // month, or when the result is not later than the UTC clock. Note that
                        // result may still be local time here.
                        if (definition.DayOfMonth < result.Value.Day || result.Value <= timeProvider.GetUtcNow().UtcDateTime)
                        {
                            result = result.Value.AddMonths(1);
                        }

                        // If DayOfMonth is greater than the days in month, set DayOfMonth to the last day of month
                        int daysInMonth = DateTime.DaysInMonth(result.Value.Year, result.Value.Month);
                        // Clamps the day to the month's length. Example: DayOfMonth 31 in a 30-day
                        // month gives 30, and in a 28-day February gives 28.
                        int dayOfMonth = definition.DayOfMonth > daysInMonth ? daysInMonth : definition.DayOfMonth;


                        result = new DateTime(result.Value.Year, result.Value.Month, dayOfMonth, result.Value.Hour, result.Value.Minute, result.Value.Second);
                    }
                    else if (definition.Frequence == ScheduleFrequence.Weekly)
                    {
                        // A weekly run lands on the next day whose bit is set in Weekdays (bit 0
                        // is Sunday).
                        if (!IsWeekdayIncluded(result.Value.DayOfWeek, definition.Weekdays))
                        {
                            result = result.Value.AddDays(CalculateDaysToNextWeekday(definition.Weekdays, result.Value.DayOfWeek));
                        }
                    }
                }
            }

            if (result != null)
            {
                // The offset is taken again for the result's own date, so a start across a
                // daylight-saving change uses that date's offset and not today's.
                timeZoneUTCOffset = GetTimezoneDefaultOffsetForDate(timeZoneInfo, result.Value);
            }

            result = CheckDateIsInUTC(result, timeZoneUTCOffset);

            if (preventPastOccurence && result != null)
            {
                // With preventPastOccurence, an occurrence still in the past after all shifts
                // gives null instead of a past date.
                if (result.Value < timeProvider.GetUtcNow().UtcDateTime)
                {
                    result = null;
                }
            }

            return result;
        }


        /// <summary>
        /// Find the next occurence from the specified date
        /// </summary>
        /// <param name="definition">The schedule definition.</param>
        /// <param name="useDate">Use the date specified instead of the current date.</param>
        /// <param name="timeZoneInfo">The time zone info.</param>
        /// <returns>The next occurrence of the schedule definition.</returns>
        public static DateTime? FindNextOccurence(ScheduleDefinition definition, DateTime? useDate = null, TimeZoneInfo timeZoneInfo = null)
        {
            return FindNextOccurence(definition, useDate, timeZoneInfo, TimeProvider.System);
        }
        
        /// <summary>
        /// Find the next occurence from the specified date
        /// </summary>
        /// <param name="definition">The schedule definition.</param>
        /// <param name="useDate">Use the date specified instead of the current date.</param>
        /// <param name="timeZoneInfo">The time zone info.</param>
        /// <param name="timeProvider">Use the time from provided TimeProvider to set the current UTC date.</param>
        /// <returns>The next occurrence of the schedule definition.</returns>
        public static DateTime? FindNextOccurence(ScheduleDefinition definition, DateTime? useDate, TimeZoneInfo timeZoneInfo, TimeProvider timeProvider)
        {
            DateTime? result = null;

            DateTime currentUTCDate = useDate != null ? useDate.Value : timeProvider.GetUtcNow().UtcDateTime;
            //If the currentDate isn't initialised with DateTime.Now, the calculation's not working right in the current day
            if (currentUTCDate.Date < timeProvider.GetUtcNow().UtcDateTime.Date)
            {
                // A given date on an earlier UTC day is moved to today's UTC date and keeps its
                // time of day, so the next run is counted from today.
                currentUTCDate = DateTime.SpecifyKind(new DateTime(timeProvider.GetUtcNow().UtcDateTime.Year, timeProvider.GetUtcNow().UtcDateTime.Month, timeProvider.GetUtcNow().UtcDateTime.Day, currentUTCDate.Hour, currentUTCDate.Minute, currentUTCDate.Second), DateTimeKind.Utc);
            }

            TimeSpan timeZoneUtcOffset = GetTimezoneDefaultOffsetForDate(timeZoneInfo, currentUTCDate);
            if (currentUTCDate.Kind != DateTimeKind.Utc)
            {
                currentUTCDate.AddHours(timeZoneUtcOffset.Hours).AddMinutes(timeZoneUtcOffset.Minutes);
            }

            if (definition.ScheduleType == ScheduleType.Permanent)
            {
                //If there's an end date and it's in the past, then don't go on in calculation
                if (definition.EndDate != null)
                {
                    // Ends at once with null when the end date is already before the reference
                    // date.
                    if (definition.EndDate.Value < currentUTCDate)
                    {
                        result = null;
                        return result;
                    }
                }

                result = CalculateFrequency(definition, currentUTCDate, timeZoneUtcOffset);
            }

            if (result != null)
            {
                TimeSpan resultTimeZoneOffset = GetTimezoneDefaultOffsetForDate(timeZoneInfo, result.Value);

                // Corrects for a change in UTC offset between the reference date and the result.
                // Example: offsets +01:00 and +02:00 give a shift of -1 hour.
                TimeSpan timeSpanDiff = timeZoneUtcOffset - resultTimeZoneOffset;
                result = result.Value.Add(timeSpanDiff);

                if (definition.EndDate != null)
                {
                    //Check whether the next occurence is still in range
                    if (definition.EndDate.Value < result.Value)
                    {
                        result = null;
                    }
                }

                DateTime? newResult = null;
                if (result != null)
                {
                    bool recalculate = false;
                    if (definition.Time != null)
                    {
                        //Calculate if the next occurence needs to be calculated again because the result is the same as currentTime
                        int totalMinutes = Convert.ToInt32(definition.Time.Value.TotalMinutes);
                        //Example: convert result to timespan in localTime of schedule definition
                        if (totalMinutes != Convert.ToInt32(result.Value.AddHours(resultTimeZoneOffset.Hours).AddMinutes(resultTimeZoneOffset.Minutes).TimeOfDay.TotalMinutes))
                        {
                            recalculate = true;
                        }
                    }

                    // A result off the scheduled local time or before the reference date is
                    // replaced by a fresh first occurrence from the current clock; if that is
                    // null, the earlier result is kept.
                    if (recalculate || result.Value < currentUTCDate)
                    {
                        newResult = GetInitialOccurence(definition, true, timeZoneInfo, timeProvider.GetUtcNow().UtcDateTime, timeProvider);

                        if (newResult != null)
                        {
                            TimeSpan currentResultTimeZoneOffset = GetTimezoneDefaultOffsetForDate(timeZoneInfo, newResult.Value);
                            result = CheckDateIsInUTC(newResult.Value, currentResultTimeZoneOffset);
                        }
                    }
                }
            }

            return result;
        }

        #region Private

        /// <summary>
        /// Turns a local-time value into UTC by subtracting the offset, then marks it Utc. Values
        /// already marked Utc and null values come back unchanged.
        /// </summary>
        private static DateTime? CheckDateIsInUTC(DateTime? result, TimeSpan timeZoneUTCOffset)
        {
            if (result != null)
            {
                if (result.Value.Kind != DateTimeKind.Utc)
                {
                    if (timeZoneUTCOffset.Hours != 0 || timeZoneUTCOffset.Minutes != 0)
                    {
                        result = result.Value.AddHours(timeZoneUTCOffset.Hours * -1).AddMinutes(timeZoneUTCOffset.Minutes * -1);
                    }

                    result = DateTime.SpecifyKind(result.Value, DateTimeKind.Utc);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns zero when no time zone is given. fromDate is read as UTC whatever its Kind, and
        /// seconds of the offset are dropped.
        /// </summary>
        public static TimeSpan GetTimezoneDefaultOffsetForDate(TimeZoneInfo timeZoneInfo, DateTime fromDate)
        {
            TimeSpan timeZoneUTCOffset = new TimeSpan(0, 0, 0);
            if (timeZoneInfo != null)
            {
                DateTimeOffset dateTimeOffset = new DateTimeOffset(fromDate, TimeSpan.Zero);
                TimeSpan sourceTimeZoneUtcOffset = timeZoneInfo.GetUtcOffset(dateTimeOffset);
                timeZoneUTCOffset = new TimeSpan(sourceTimeZoneUtcOffset.Hours, sourceTimeZoneUtcOffset.Minutes, 0);
            }
            return timeZoneUTCOffset;
        }

        /// <summary>
        /// Adds one step of the schedule's frequency to fromDate. Hourly steps come first when no
        /// fixed Time is set and the step stays on the same day, or when the schedule is daily with
        /// an interval of 1.
        /// </summary>
        private static DateTime CalculateFrequency(ScheduleDefinition definition, DateTime fromDate, TimeSpan timeZoneUTCOffset)
        {
            DateTime dt = fromDate; // fromDate is UTC

            DateTime fromDateUTC;
            if (fromDate.Kind != DateTimeKind.Utc)
            {
                fromDateUTC = fromDate.AddHours(timeZoneUTCOffset.Hours).AddMinutes(timeZoneUTCOffset.Minutes);
            }
            else
            {
                fromDateUTC = fromDate;
            }

            //Date from&to are within the same day
            bool calculated = false;
            if (definition.Time == null && definition.HourInterval > 0)
            {
                //If next occurence is out of date because it's escaping the current day, use the normal frequency calculation
                if ((definition.FrequenceInterval == 1 && definition.Frequence == ScheduleFrequence.Daily) || fromDateUTC.AddHours(definition.HourInterval).Day == fromDate.Day)
                {
                    dt = dt.AddHours(definition.HourInterval);

                    if (definition.StartDate != null)
                    {
                        DateTime startDate = definition.StartDate.Value.AddHours(timeZoneUTCOffset.Hours).AddMinutes(timeZoneUTCOffset.Minutes);
                        // Keeps the new hour but takes the minute from the start date, so hourly
                        // runs keep the start date's minute past the hour.
                        dt = dt.Date + new TimeSpan(dt.Hour, startDate.Minute, 0);
                    }
                    calculated = true;
                }
                else
                {
                    // An hourly step that would leave the day resets to midnight, and the
                    // frequency step below then moves it to a later day.
                    dt = new DateTime(fromDateUTC.Year, fromDateUTC.Month, fromDateUTC.Day, 0, 0, 0, dt.Kind);
                }
            }

            if (!calculated)
            {
                if (definition.Frequence == ScheduleFrequence.Monthly)
                {
                    dt = dt.AddMonths(definition.FrequenceInterval);
                }
                else if (definition.Frequence == ScheduleFrequence.Daily)
                {
                    dt = dt.AddDays(definition.FrequenceInterval);
                }
                else if (definition.Frequence == ScheduleFrequence.Weekly)
                {
                    DateTime fromDateLocalTime = fromDate.Add(timeZoneUTCOffset);
                    int addDays = CalculateDaysToNextWeekday(definition.Weekdays, fromDateLocalTime.DayOfWeek);
                    //value for Saturday
                    int daysInWeek = ((6 - (int)fromDate.DayOfWeek) + 1);
                    if (addDays >= daysInWeek)
                    {
                        // When the next chosen weekday falls in a later week, the extra
                        // FrequenceInterval - 1 weeks are added. Example: interval 2 adds 7 days.
                        addDays += definition.FrequenceInterval > 1 ? (definition.FrequenceInterval - 1) * 7 : 0;
                    }
                    dt = dt.AddDays(addDays);
                }
            }

            return dt;
        }



        private static int CalculateDaysToNextWeekday(int weekdays, DayOfWeek startDay)
        {
            // A zero here means no chosen weekday later in this week (the start day itself is not
            // counted).
            int result = CountDaysToNextIncludedWeekday(weekdays, startDay);

            if (result == 0)
            {
                //To get the days until the next start of week, count from the current day to saturday and add sunday
                result = (6 - (int)startDay) + 1;
                result += CountDaysToNextIncludedWeekday(weekdays, DayOfWeek.Sunday, true);
            }

            return result;
        }

        private static int CountDaysToNextIncludedWeekday(int weekdays, DayOfWeek startDay, bool checkStartDay = false)
        {
            int result = 0;
            // With checkStartDay the loop starts one day early so the start day itself is tested;
            // otherwise it starts the day after.
            int lastDay = (int)startDay + (checkStartDay == true ? -1 : 0);
            while (lastDay++ < 6)
            {
                int checkValue = GetConversionValueDayOfWeek(lastDay);

                // A day counts when its single bit is set in weekdays. The first match in the week
                // ends the search, and zero means no match was found.
                if ((checkValue & weekdays) == checkValue)
                {
                    result = lastDay - (int)startDay;
                    break;
                }
            }

            return result;
        }

        private static int GetConversionValueDayOfWeek(DayOfWeek day)
        {
            // Maps a weekday to its bit: Sunday 1, Monday 2 and so on up to Saturday 64.
            return (int)Math.Pow(2, (int)day);
        }
        private static int GetConversionValueDayOfWeek(int day)
        {
            return (int)Math.Pow(2, day);
        }

        private static bool IsWeekdayIncluded(DayOfWeek dayOfWeek, int weekdaysBitmask)
        {
            return (GetConversionValueDayOfWeek(dayOfWeek) & weekdaysBitmask) != 0;
        }

        #endregion

        #endregion

    }
}
